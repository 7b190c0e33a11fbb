/*
 * Orbits the camera around the player by touch drag. Dragging turns a pivot transform about Y and
 * raises or lowers the camera within targetYLimit. After release, the motion eases out for one
 * second from the accumulated, damped drag speed. A drag starts only when there is no GameHud, or
 * when it is not boarding and the camera cycle is in mode 0. Update keeps the pivot on the player
 * and, while dragging, forces the controller into TouchDrag mode.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CameraRotateButton : BaseUIButtonScript,
                                     IBeginDragHandler,
                                     IDragHandler,
                                     IEndDragHandler
{
    public Transform targetTransform;
    public Transform cameraTransform;
    public Vector2 sensitivity = new Vector2(0.08f, 0.005f);
    public Vector2 targetYLimit;
    public float speedDefault = 0.1f;
    [Range(0.0f,1.0f)]
    public float speedDamp = 0.96f;
    public float speedMultiply = 0.03f;
    public Vector2 defaultSpeed = new Vector2(0.1f, 0.002f);
    internal bool isPressed;
    private Vector2 touchPosition;
    private Vector2 currentTouch;
    private float speedX;
    private float speedY;
    private float mTime;
    /// <summary>
    /// Sign of the last clear horizontal drag, so the ease-out spin keeps the direction the user
    /// dragged.
    /// </summary>
    private float directionSpin = 1;
    internal float easeOutTime = 1f;

    void Start()
    {
        targetTransform.position = GameHud.Instance.player.transform.position;
        cameraTransform.LookAt(targetTransform.position);
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        if (GameHud.hasInstance)
        {
            if (!GameHud.Instance.boarding && GameHud.Instance.cameraCycles.currentCameraMode == 0)
            {
                isPressed     = true;
                touchPosition = eventData.position;
            }
        }
        else
        {
            isPressed = true;
            touchPosition = eventData.position;
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        currentTouch = eventData.position;
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        isPressed = false;
    }

    void Update()
    {
        if (GameHud.hasInstance)
        { 
            targetTransform.position = GameHud.Instance.player.transform.position;
        }
        // mTime grows by a fixed step each frame, not by elapsed time, and drives the sine and
        // cosine wobble of the ease-out pitch.
        mTime += 0.01f;
        speedX *= speedDamp;
        speedY *= speedDamp;

        if (isPressed)
        {
           GameHud.Instance.cameraCycles.cameraController.mode = EVP.VehicleCameraController.Mode.TouchDrag;

            move(sensitivity.x * (currentTouch.x - touchPosition.x),
                 sensitivity.y * (currentTouch.y - touchPosition.y));

            // Horizontal speed gathers only magnitude, since directionSpin holds the sign;
            // vertical speed keeps its sign. Both decay by speedDamp each frame, so at 0.96 about
            // 67% is left after ten frames.
            speedX += Mathf.Abs(currentTouch.x - touchPosition.x);
            speedY += (currentTouch.y - touchPosition.y);

            if (Mathf.Abs(currentTouch.x - touchPosition.x) > 0.1f)
            { 
                directionSpin = Mathf.Sign(currentTouch.x - touchPosition.x);
            }

            // Resetting the reference point makes each frame move only by the change since the
            // last frame, and restarts the one-second ease-out.
            touchPosition = currentTouch;
            easeOutTime   = 1f;
        }
        else if (easeOutTime  > 0f)
        {
            easeOutTime -= Time.deltaTime;

            move((defaultSpeed.x + sensitivity.x * speedX * speedMultiply) * directionSpin,
                 (defaultSpeed.y * Mathf.Sin(mTime * 0.4f) * Mathf.Cos(mTime * 0.3f + 1) + sensitivity.y * speedY * speedMultiply));
        }
    }

    public void move(float dX, float dY)
    {
        Utils.shiftEulerY(targetTransform.transform, dX);   
        Utils.shiftPositionY(cameraTransform.transform, -dY);
        // Clamps the camera's local height, with targetYLimit.x as the minimum and targetYLimit.y
        // as the maximum.
        cameraTransform.transform.localPosition =
            new Vector3(cameraTransform.transform.localPosition.x,
                        Mathf.Clamp(cameraTransform.transform.localPosition.y, targetYLimit.x, targetYLimit.y),
                        cameraTransform.transform.localPosition.z);
        cameraTransform.LookAt(targetTransform.transform.position
            + Vector3.up * GameHud.Instance.cameraCycles.cameraController.smoothFollowSettings.height
            * GameHud.Instance.cameraCycles.cameraController.smoothFollowSettings.viewHeightRatio);
    }
}
