using UnityEngine;

/// <summary>
/// Shows the success objects for true and the failure objects for false.
/// </summary>
public class CustomToggleElements : MonoBehaviour
{
    public GameObject[] success;
    public GameObject[] failure;

    bool _value;

    public bool value
    {
        get { return _value; }
        set
        {
            _value = value;
            Utils.SetActive(success, value);
            Utils.SetActive(failure, !value);
        }
    }
}
