using UnityEngine;

/// <summary>
/// Keeps the shadow flat, following only the parent's yaw.
/// </summary>
public class CarShadow : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        transform.rotation = Quaternion.Euler(0f,transform.parent.rotation.eulerAngles.y,0f);
	}
}
