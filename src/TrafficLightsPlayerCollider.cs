/*
 * Passes the given traffic light on to GameHud.Instance.CheckLights.
 */
using UnityEngine;

public class TrafficLightsPlayerCollider : MonoBehaviour {

	internal void ProcessHasEnteredTrafficLightTrigger(TrafficSystemTrafficLight trafficLight){
		GameHud.Instance.CheckLights (trafficLight);
	}
}
