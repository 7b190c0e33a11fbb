using UnityEngine;

/// <summary>
/// Points a floating arrow from above the player toward the current career spot.
/// </summary>
public class ParkingManager : MonoBehaviour {

	/// <summary>
	/// The Prefab of the arrow car.
	/// </summary>
    public GameObject arrowCarPrefab;

	/// <summary>
	/// The arrow car.
	/// </summary>
    private GameObject arrowCar;

	/// <summary>
	/// The arrow offset.
	/// </summary>
	[SerializeField]
    public Vector3 ARROW_OFFSET = new Vector3(0,4,0);

	/// <summary>
	/// The is deactivated.
	/// </summary>
	internal bool deactivate = false;


    public GameHud game {
        get {
            return CustomUnitySingleton<GameHud>.Instance;
        }
    }

    // Use this for initialization
    void Start () {
	
	}

	// Update is called once per frame
	void Update () {
        updateArrow ();
	}

    /// <summary>
    /// Updates the arrow.
    /// </summary>
    private void updateArrow ()
    {
        // Only in Career during play; the arrow is created lazily on the first such frame and
        // placed from the next.
        if (DataManager.Instance.currentGameType == GameType.Career && game.currentState == GameHud.ParkingState.Game) {
            deactivate = false;
            if (arrowCar != null) {
				// Hidden within 5 units of the spot.
				arrowCar.SetActive(Vector3.Distance (game.player.transform.position, CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position) > 5f);
                arrowCar.transform.position = game.player.transform.position + ARROW_OFFSET;
                // Target height is replaced by the arrow's own, so it only turns about the
                // vertical axis.
                arrowCar.transform.LookAt (new Vector3 (CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position.x, arrowCar.transform.position.y, CustomUnitySingleton<LevelContainer>.Instance.currentLevel.currentSpot.transform.position.z));
            } else if (arrowCarPrefab != null) {
                arrowCar = Instantiate (arrowCarPrefab);
            }
        } else if (!deactivate) {
            if (arrowCar != null) {
                arrowCar.SetActive (false);
				deactivate = true;
            }
        }
    }
}
