using UnityEngine;

/// <summary>
/// Empty traffic car hook.
/// </summary>
public class TrafficCarCollider : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
