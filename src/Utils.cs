using System;
using UnityEngine;

public static class Utils
{
    public static void SetActive(GameObject[] objects, bool value)
    {
        if (objects == null) return;
        foreach (GameObject obj in objects)
            if (obj != null) obj.SetActive(value);
    }

    /// <summary>
    /// Only the object at index gets value; every other one gets the opposite.
    /// </summary>
    public static void SetActive(this GameObject[] objects, bool value, int index)
    {
        if (objects == null) return;
        for (int i = 0; i < objects.Length; i++)
            if (objects[i] != null) objects[i].SetActive(i == index ? value : !value);
    }

    public static void SetActive(Component component, bool value)
    {
        if (component != null) component.gameObject.SetActive(value);
    }

    public static void setVisible(this GameObject obj, bool value)
    {
        if (obj != null) obj.SetActive(value);
    }

    /// <summary>
    /// Shows (activates) or hides a panel; endAction runs once the show or hide is done.
    /// Hiding leaves the deactivation to endAction.
    /// </summary>
    public static void playTween(GameObject panel, bool show = true, Vector3? start = null, Action<GameObject> endAction = null)
    {
        if (panel == null) return;
        if (show) panel.SetActive(true);
        if (endAction != null) endAction(panel);
    }

    public static void setEulerY(Transform t, float y)
    {
        if (t == null) return;
        Vector3 e = t.localEulerAngles;
        t.localEulerAngles = new Vector3(e.x, y, e.z);
    }

    public static void shiftEulerY(Transform t, float dY)
    {
        if (t == null) return;
        Vector3 e = t.localEulerAngles;
        t.localEulerAngles = new Vector3(e.x, e.y + dY, e.z);
    }

    public static void shiftPositionY(Transform t, float dY)
    {
        if (t == null) return;
        Vector3 p = t.localPosition;
        t.localPosition = new Vector3(p.x, p.y + dY, p.z);
    }
}
