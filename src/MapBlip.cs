/*
 * Keeps a minimap icon on its target in every LateUpdate. The parent NewMinimap converts the
 * target's world position and yaw into map space, can clamp the icon inside the map rect, and
 * scales it by zoomLvl.
 */
using UnityEngine;

public class MapBlip : MonoBehaviour
{

    public Transform target;
    public bool LockRotation;
    public bool LockScale;
    public float Minscale = 1;
    public bool KeepInBounds = true;

    internal RectTransform MyRectTransform;
    public NewMinimap map;

    void Start()
    {
        map = GetComponentInParent<NewMinimap>();
        MyRectTransform = GetComponent<RectTransform>();
        // The icon's initial size comes from the target's X and Z scale.
        MyRectTransform.sizeDelta = new Vector2( target.transform.localScale.x, target.transform.localScale.z);

    }


    void LateUpdate()
    {

        Vector2 pos = map.TransformPosition(target.position);

        if (KeepInBounds)
        {
            pos = map.MoveInside(pos);
        }

        if (!LockScale)
        {
            MyRectTransform.localScale = new Vector3(map.zoomLvl, map.zoomLvl, 1);
        }

        if (!LockRotation)
        {
            MyRectTransform.localEulerAngles = map.TransformRotation(target.eulerAngles);
        }
        MyRectTransform.localPosition = pos;

    }

}
