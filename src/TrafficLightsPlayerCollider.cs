using UnityEngine;

public class TrafficLightsPlayerCollider : MonoBehaviour {

	/// <summary>
	/// Hands the entered light to GameHud.CheckLights; this class keeps no state of its own.
	/// </summary>
	internal void ProcessHasEnteredTrafficLightTrigger(TrafficSystemTrafficLight m_status){
		GameHud.Instance.CheckLights (m_status);
	}
}
