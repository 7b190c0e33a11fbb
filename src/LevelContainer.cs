using UnityEngine;

/// <summary>
/// Holds the career levels and the arcade level; only one is shown at a time.
/// </summary>
public class LevelContainer : CustomUnitySingleton<LevelContainer> { 	

	/// <summary>
	/// The careerlevels.
	/// </summary>
	public LevelClass[] careerlevels;

	/// <summary>
	/// The arcade level.
	/// </summary>
	[Space(5)]
	public LevelClass arcadeLevel;

    /// <summary>
    /// The start position.
    /// </summary>
    public Transform[] startPosition;

	/// <summary>
	/// Gets the data manager.
	/// </summary>
	/// <value>The data manager.</value>
	public DataManager dataManager{
		get{ return DataManager.Instance;}
	}

	/// <summary>
	/// Gets the current level.
	/// </summary>
	/// <value>The current level.</value>
	public LevelClass currentLevel {
		get {
			// Indexed by currentLevelNormal, which must lie within careerlevels.
			return careerlevels [DataManager.Instance.currentLevelNormal];
		}
	}

    /// <summary>
    /// Gets the last level.
    /// </summary>
    /// <value>The last level.</value>
    public LevelClass lastLevel {
        get {
            // Needs currentLevelNormal of at least 1.
            return careerlevels [DataManager.Instance.currentLevelNormal - 1];
        }
    }

    private void Awake ()
    {
        // Deactivate all possible levels
        for (int i = 0; i < careerlevels.Length; i++) {
			careerlevels[i].gameObject.SetActive(false);
        }
		Utils.SetActive (arcadeLevel, false);
	    
    }

    /// <summary>
    /// Arcade only turns the arcade level on; Career shows just the level at levelIndex.
    /// </summary>
    public void setActiveLevel (int levelIndex)
    {
        switch (dataManager.currentGameType) {
	    	case GameType.Arcade: 
                Utils.SetActive (arcadeLevel, true);
	    		break;
        	case GameType.Career: 
                for (int i = 0; i < careerlevels.Length; i++) {
					careerlevels [i].gameObject.SetActive(i == levelIndex);
				}
	    		break;
		}
    }

    public void DeactivateAllLevels ()
    {
        Utils.SetActive (arcadeLevel, false);
        for (int i = 0; i < careerlevels.Length; i++) {
            careerlevels [i].gameObject.SetActive(false);
        }
    }

}
