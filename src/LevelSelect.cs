/*
 * Level-selection screen that pages through four maps (packs 0 to 3) and fills a table of
 * LevelButtons with each level's active and completed state for the current pack. The pack lives
 * in DataManager.Instance.currentPack behind a property, so every refresh reads and writes that
 * shared value. Enabling the screen resets to pack 0 and fills the table once local data is
 * fetched; the arrow buttons wrap around and refill it through clickPack. Clicking an active level
 * opens the garage, while clicking a locked level right after an active one plays a rewarded video
 * that unlocks it and refreshes the table.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelSelect : MonoBehaviour
{
    public GameObject mapsObject;

    public GameObject levelsObject;

    public GameObject[] mapsTable;
    public UIDynamicTable levelsTable;

    public Button nextMapButton;
    public Button previousMapButton;

    int currentPack
    {
        get { return DataManager.Instance.currentPack; }
        set { DataManager.Instance.currentPack = value; }
    }

    void Start()
    {
        GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        nextMapButton.GetComponent<Button>().onClick.AddListener(nextMap);
        previousMapButton.GetComponent<Button>().onClick.AddListener(previousMap);
    }

    void OnEnable()
    {
       
        // Each enable starts again from the first map before the data callback fills the table.
        ResetCareerLevels();

        // The level buttons are filled inside the callback handed to getLocalData rather than
        // straight away.
        CustomUnitySingletonPersistent<LocalDataManager>.Instance.getLocalData(delegate
        {
            Utils.playTween(mapsObject, true);

            for (int i = 0; i < levelsTable.elementsList.Count; i++)
            {
                levelsTable.elementsList[i].GetComponent<LevelButton>().setButton(i,
                    DataManager.Instance.isLevelActive(currentPack, i),
                    DataManager.Instance.isLevelCompleted(currentPack, i),
                    clickLevel);
            }
        });
    }

    void ResetCareerLevels()
    {
        currentPack = 0;

        SetMap(0);
    }

    /// <summary>
    /// The parameter hides the currentPack property of the same name and is the value passed to
    /// Utils.SetActive for mapsTable.
    /// </summary>
    void SetMap(int currentPack)
    {
        Utils.SetActive(mapsTable, true, currentPack);
    }
    void nextMap()
    {
        // Wraps forward: pack 3 goes back to 0, so there are four packs.
        if(currentPack < 3)
        {
            currentPack+=1;
            
        }
        else
        {
            currentPack = 0;
           
        }
       
        
        SetMap(currentPack);
        clickPack(currentPack);
    }

    void previousMap()
    {
        // Wraps backward: pack 0 goes to 3.
        if (currentPack > 0)
        {
            currentPack -= 1;

        }
        else
        {
            currentPack = 3;
        }

        SetMap(currentPack);
        clickPack(currentPack);
    }

    /// <summary>
    /// Stores the pack, then rebuilds every level button so locks, completion and click handlers
    /// match that pack.
    /// </summary>
    public void clickPack(int index)
    {
        currentPack = index;

        Utils.playTween(levelsObject, true);
        for (int i = 0; i < levelsTable.elementsList.Count; i++)
        {
            levelsTable.elementsList[i].GetComponent<LevelButton>().setButton(i,
                DataManager.Instance.isLevelActive(currentPack, i),
                DataManager.Instance.isLevelCompleted(currentPack, i),
                clickLevel);
        }
    }

    public void clickLevel(int index)
    {
        if (DataManager.Instance.isLevelActive(currentPack, index))
        {
            DataManager.Instance.currentLevel = index;
            CustomUnitySingleton<UserInterface>.Instance.changeScreen(ScreenName.Garage);
        }
        else
        {
            // A video unlock applies only to a locked level directly after an active one; for
            // example, index 4 qualifies only if index 3 is active and 4 is not.
            if (PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("video")
                && DataManager.Instance.isLevelActive(currentPack, (index - 1))
                && !DataManager.Instance.isLevelActive(currentPack, index))
            {
                PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds(delegate
                {
                    //unlock actual level once the video rewards
                    DataManager.Instance.unlockLevel(currentPack, index);
                    // After the reward unlocks the level, the whole table is rebuilt so the new
                    // lock state and unlock buttons show.
                    for (int i = 0; i < levelsTable.elementsList.Count; i++)
                    {
                        levelsTable.elementsList[i].GetComponent<LevelButton>().setButton(i,
                            DataManager.Instance.isLevelActive(currentPack, i),
                            DataManager.Instance.isLevelCompleted(currentPack, i),
                            clickLevel);
                    }
                }, "video");
            }
        }
    }
}
