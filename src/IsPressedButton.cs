using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// isPressed is true between pointer down and pointer up (or until the button is hidden).
/// </summary>
public class IsPressedButton : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public bool isPressed;

    public void OnPointerDown(PointerEventData eventData)
    {
        isPressed = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        isPressed = false;
    }

    void OnDisable()
    {
        isPressed = false;
    }
}
