/*
 * Opens the configured url through UtilParking when an OnClick message arrives, and does nothing
 * while the component is disabled.
 */
using UnityEngine;

public class ButtonSimpleUrl : MonoBehaviour {

    public string url = string.Empty;

    // Use this for initialization
    void Start () {
	
	}

    void OnClick()
    {
        if (!enabled)
            return;
        UtilParking.OpenURL (url);
    }
}
