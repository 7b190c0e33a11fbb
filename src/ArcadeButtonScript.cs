/*
 * Shows or hides the arcade button's locked overlay and counts the levels still needed. Once seven
 * levels are completed, it unlocks arcade mode through DataManager. The check runs again each time
 * the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeButtonScript : MonoBehaviour {

    public GameObject lockedStatus;

    public Text statusUpdate;

    internal bool isUnlocked
    {
        get
        {
           return DataManager.Instance.persistentObject.arcadeMode;
        }
    }

    private void OnEnable()
    {
        ToggleStatus();
    }

    public void ToggleStatus()
    {
        // Update Status
        lockedStatus.SetActive(!isUnlocked);
        // Levels still needed before unlock; with 5 levels completed, val is 2 and the text reads
        // "Complete 2 levels to Unlock".
        int val = 7 - DataManager.Instance.NumberOfCompletedLevels;
        if (val > 0)
        { 
        statusUpdate.text = "Complete " + val + " levels to Unlock";
        }
        else
        {
            // isUnlocked is read again after unlocking, so the overlay follows the persisted flag
            // as it now stands.
            DataManager.Instance.UnlockArcade();     
            lockedStatus.SetActive(!isUnlocked);
        }
    }
}
