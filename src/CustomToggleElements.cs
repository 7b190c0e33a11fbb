using UnityEngine;

/// <summary>
/// Shows the success objects for true and the failure objects for false.
/// </summary>
public class CustomToggleElements : MonoBehaviour
{
    public GameObject[] success;
    public GameObject[] failure;

    public bool value
    {
        set
        {
            Utils.SetActive(success, value);
            Utils.SetActive(failure, !value);
        }
    }
}
