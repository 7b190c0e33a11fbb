/*
 * Tracks the passengers aboard the bus, showing a static passenger group whenever the count is
 * positive and clamping the count to capacity in each LateUpdate; it also toggles the lights and
 * shows rain to match the weather.
 */
using UnityEngine;
using DG.Tweening;

public class BusControls : MonoBehaviour
{
	public DoorStates[] doors;
	public int capacity;
	public int boardedPassengers;
	public GameObject[] passengersObjects;

	public GameObject staticPassengers;

	public GameObject lights;
	internal bool showLights;

	public GameObject rain;

	public Tween[] resetPassengers = new Tween[10];

	void OnEnable()
	{
		Utils.SetActive(passengersObjects, false);
		boardedPassengers = 0;

		if (WeatherManager.hasInstance)
		{
			rain.SetActive(WeatherManager.Instance.rain);
		}
	}
	public void ToggleLights()
	{
		showLights = !showLights;
		lights.SetActive(showLights);
	}

	/// <summary>
	/// The capacity clamp runs after the display check, so a count over capacity still shows
	/// passengers and is cut back to capacity within the same frame.
	/// </summary>
	void LateUpdate()
	{
		if (GameHud.hasInstance && GameHud.Instance.hasGameRestarted)
		{
			boardedPassengers = 0;
		}
		if (boardedPassengers > 0)
		{
			staticPassengers.SetActive(true);
		}
		else
		{
			staticPassengers.SetActive(false);
		}
		if (boardedPassengers > capacity)
		{
			print("Bus is full");
			boardedPassengers = capacity;
		}
	}

	public void ResetPassengersPosition()
	{
		for (int i = 0; i < passengersObjects.Length; i++)
		{
			resetPassengers[i] = passengersObjects[i].gameObject.transform.DOLocalMove(Vector3.zero, 0.5f);
		}
	}

	public void ResetBus()
	{
		boardedPassengers = 0;
	}
}
