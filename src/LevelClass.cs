using UnityEngine;
using DG.Tweening;
using UnityEngine.Analytics;

/// <summary>
/// Level class.
/// </summary>
public class LevelClass : MonoBehaviour{
    
	public StationSpot[] busStations;
    
    /// <summary>
    /// The current index of the spot.
    /// </summary>
    internal int currentSpotIndex = 0;

    /// <summary>
    /// The is parking.
    /// </summary>
    internal bool isParking = false;

    /// <summary>
    /// The timer.
    /// </summary>
    private float winTimer = 0;

	/// <summary>
	/// The focus set.
	/// </summary>
	internal bool focusSet = false;
	/// <summary>
	/// The awarded spot.
	/// </summary>
	internal int awardedSpot = -1; 

	/// <summary>
	/// The max distance check.
	/// </summary>
	private const float MAX_DISTANCE_CHECK = 6f;

	/// <summary>
	/// The max distance to park.
	/// </summary>
	private const float MAX_DISTANCE_TO_PARK = 1.4f;
	/// <summary>
	/// The max rotation to park.
	/// </summary>
	private const float MAX_ROTATION_TO_PARK = 5f;
	/// <summary>
	/// The max velocity to park.
	/// </summary>
	private const float MAX_VELOCITY_TO_PARK = 4f;
	/// <summary>
	/// The time to park.
	/// </summary>
	private const float TIME_TO_PARK = 5f;

    /// <summary>
    /// Activates the level, sets station focus by game type and moves the player to its start.
    /// </summary>
    public void initialize ()
    {
        gameObject.SetActive (true);
        currentSpotIndex = 0;
		focusSet = false;
        switch (DataManager.Instance.currentGameType) {
	    	case GameType.Arcade: 
                for (int i = 0; i < busStations.Length; i++) {
					busStations [i].setFocus(true);
	    		}
	    		break;
        	case GameType.Career:
        		for (int i = 0; i < busStations.Length; i++) {
					// Career focuses only the first station; Arcade focuses all.
					busStations [i].setFocus (i == 0);
	    		}
	    		break;
		}
        
        Transform initialPoint = CustomUnitySingleton<LevelContainer>.Instance.startPosition [DataManager.Instance.currentPack].transform;
        if (DataManager.Instance.currentLevel == 0) {
            initialPoint = CustomUnitySingleton<LevelContainer>.Instance.startPosition [DataManager.Instance.currentPack].transform;
        } else {
            // Past level 0 the player starts at the last station of the previous career level, so
            // currentLevelNormal must be at least 1.
            initialPoint = CustomUnitySingleton<LevelContainer>.Instance.lastLevel.busStations [CustomUnitySingleton<LevelContainer>.Instance.lastLevel.busStations.Length-1].transform;
        }

        game.player.transform.position = initialPoint.position;
        game.player.transform.eulerAngles = initialPoint.eulerAngles;

    }
		
    /// <summary>
    /// Moves the focus to the next spot.
    /// </summary>
    public void goRandomSpot ()
    {
        for (int i = 0; i < busStations.Length; i++) {
			// Every station but the current one gets focus, then the index moves on and wraps to 0
			// after the last.
			busStations [i].setFocus (i != currentSpotIndex);
        }
        if (currentSpotIndex != busStations.Length - 1) {
            currentSpotIndex++;
        } else {
            currentSpotIndex = 0;
        }
        isParking = false;
    }

    public void DeactivateFocus ()
    {
        busStations [currentSpotIndex].DeactivateFocus (true);
    }

    public void NewRandomNo (System.Action callback)
    {
        int previousSpotIndex = currentSpotIndex;
        // The int Random.Range excludes its upper bound, so the last station is never drawn
        // directly; a repeat moves one up, e.g. 5 stations, current 2, draw 2 gives 3.
        currentSpotIndex = Random.Range (0, busStations.Length - 1);
        print (currentSpotIndex + "CurrentSpotIndex");
        if (currentSpotIndex == previousSpotIndex && currentSpotIndex != busStations.Length - 1) {
            currentSpotIndex++;
        }
        callback.Invoke ();
    }

    /// <summary>
    /// Hides the current spot and focuses the next; calling it on the last spot runs past the
    /// array.
    /// </summary>
    public void goNextSpot ()
    {
        currentSpot.gameObject.SetActive (false);
        currentSpotIndex++;
        currentSpot.setFocus (true);
        isParking = false;
    }

    /// <summary>
    /// Gets the current spot.
    /// </summary>
    /// <value>The current spot.</value>
    public StationSpot currentSpot {
        get {
            return busStations [currentSpotIndex];
        }
    }

    public GameHud game {
        get {
            return CustomUnitySingleton<GameHud>.Instance;
        }
    }

}
