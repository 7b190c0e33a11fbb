/*
 * Rights a stuck car. When it has been upside down and slower than velocityThreshold for longer
 * than waitTime, each frame lifts it one unit and rebuilds its rotation from its forward direction
 * alone.
 */
using UnityEngine;

public class CarSelfRighting : MonoBehaviour
	//Allows to restart the car if it gets stuck.
{

	float lastOkTime;
	[SerializeField] float waitTime=3f;
	[SerializeField] float velocityThreshold=1f;

	void Update()
	{
		if (transform.up.y>0 || this.GetComponent<Rigidbody>().velocity.magnitude>velocityThreshold)
		{ 
			lastOkTime=Time.time;
		}
		if (Time.time>lastOkTime+waitTime)
		{
			RightCar();
		}
	}

	void RightCar()
	{
		transform.position += Vector3.up;
		transform.rotation=Quaternion.LookRotation(transform.forward);
	}
}
