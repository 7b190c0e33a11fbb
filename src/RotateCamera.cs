using UnityEngine;

/// <summary>
/// Rotate camera.
/// </summary>
public class RotateCamera : MonoBehaviour {

	/// <summary>
	/// The cam.
	/// </summary>
	public Transform cam;
	/// <summary>
	/// The cam Y limit.
	/// </summary>
	public Vector2 camYLimit;

	/// <summary>
	/// Start this instance.
	/// </summary>
    void Start()
    {
        // Camera orbits this pivot and always faces it.
        cam.LookAt(this.transform.position);
    }

	/// <summary>
	/// The move method.
	/// </summary>
	/// <param name="dX">D x.</param>
	/// <param name="dY">D y.</param>
    public void move(float dX, float dY)
    {
        Utils.shiftEulerY(transform, dX);
		Utils.shiftPositionY (cam.transform, -dY);
		cam.transform.localPosition = new Vector3 (cam.transform.localPosition.x, 
			Mathf.Clamp (cam.transform.localPosition.y, camYLimit.x, camYLimit.y), cam.transform.localPosition.z);
		
        cam.LookAt(this.transform.position);
    }
}
