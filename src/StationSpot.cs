/*
 * Represents one bus station in a level. setFocus switches its highlight, its disabled marker, the
 * parent BoxCollider and its passenger objects, and draws new passenger counts from the player's
 * BusControls. DeactivateFocus swaps only the two markers. ResetPassengersPosition tweens the
 * passengers back to their local origin over half a second.
 */
using UnityEngine;
using DG.Tweening;

/// <summary>
/// Spot.
/// </summary>
public class StationSpot : MonoBehaviour{

	public enum StationSpotType{
		PickUp,
		ParkingPlace,
	}

	[SerializeField]
	public StationSpotType type;

	public GameObject focusGameObject;

	public GameObject disabledGameObject;

	public float time;
	/// <summary>
	/// All aboard.
	/// </summary>
	internal bool allAboard = false;
	/// <summary>
	/// The passengers.
	/// </summary>
	internal Passengers passengers = new Passengers();
    /// <summary>
    /// The passengers objects.
    /// </summary>
    public GameObject [] passengersObjects;

	[Header("Only works in ArcadeMode")]
	public int spotIndex;

    private void OnEnable ()
    {

        Utils.SetActive (passengersObjects, true);
    }

    public void EmptyBus(){
		passengers.leavingPassengers = CustomUnitySingleton<GameHud>.Instance.player.GetComponent<BusControls>().boardedPassengers;
	}

    public void DeactivateFocus (bool value)
    {
        focusGameObject.SetActive (!value);
        disabledGameObject.SetActive (value);
    }

	public void setFocus(bool value){
        // Reactivates the spot first, so setFocus(false) still shows the spot as a disabled
        // marker.
        gameObject.SetActive (true);
		focusGameObject.SetActive (value);
        disabledGameObject.SetActive (!value);
        // GetComponentInParent also checks this object itself before its parents.
        GetComponentInParent<BoxCollider>().enabled = value;
        Utils.SetActive (passengersObjects, value);
		// This reads the level's currentSpotIndex rather than this spot's own index: at the last
		// index, every station gets leaving equal to the number boarded and boarding set to 0.
		if (CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpotIndex == CustomUnitySingleton<LevelContainer>.Instance.currentLevel.busStations.Length - 1){
			passengers.leavingPassengers = CustomUnitySingleton<GameHud>.Instance.player.GetComponent<BusControls>().boardedPassengers;
			passengers.boardingPassengers = 0;
    		} else {
			// The division is on integers: capacity 40 gives 8, plus 1 or 2 (the upper bound of
			// the integer Random.Range is excluded), so 9 or 10 leave. Boarding then adds 3 to 6
			// more, giving 12 to 16.
			passengers.leavingPassengers = CustomUnitySingleton<GameHud>.Instance.player.GetComponent<BusControls>().capacity/5 + Random.Range (1, 3);
			passengers.boardingPassengers = passengers.leavingPassengers + Random.Range (3, 7);
			}
	}

    public void ResetPassengersPosition ()
    {
        for (int i = 0; i < passengersObjects.Length; i++) {
			passengersObjects [i].gameObject.transform.DOLocalMove (Vector3.zero, 0.5f);
        }
    }
}
