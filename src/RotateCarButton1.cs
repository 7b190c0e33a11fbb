/*
 * Turns the garage's selected car about its own up axis by a fixed angle in each LateUpdate.
 */
using UnityEngine;

public class RotateCarButton1 : BaseUIButtonScript {

	public Transform carTransform;

	float speed;
	public float speedDefault=0.6f;
	[Range(0, 1)]
	public float speedDamp=0.96f;
	public float speedMultiply=0.03f;
    void Start()
    {
        
    }

	void LateUpdate(){
		// The car is looked up again from currentCar every frame, so a new selection starts
		// turning on the next frame.
		carTransform = Garage.Instance.carsArray [DataManager.Instance.persistentObject.currentCar].transform;
		// The angle is in degrees per frame, not per second: -speedDefault - speed ×
		// speedMultiply.
		carTransform.Rotate(Vector3.up, -speedDefault - speed * speedMultiply);
	}
}
