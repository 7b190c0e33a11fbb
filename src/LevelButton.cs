/*
 * Level-selection button that shows a level's number, its locked and completed state and, when a
 * rewarded video is available, an unlock button. setButton refreshes the display and rebinds the
 * click so it reports this button's index to the caller. updateButton stores the index in
 * localIndex and ends with UpdateLock, which reads that stored index together with the current
 * pack in DataManager.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class LevelButton : MonoBehaviour
{
    public Text levelIndex;
    public GameObject completed;
    public GameObject locked;

    public GameObject unlockButton;
    internal int localIndex;

    public void setButton(int index, bool isFree, bool isDone, Action<int> clickAction)
	{
		updateButton(index,isFree,isDone);

		// Clearing listeners first stops repeated setButton calls from stacking several click
		// handlers on the same button.
		GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(
            delegate { clickAction(index); }
        );		
	}

    public void updateButton(int index, bool isFree, bool isDone)
    {
        localIndex = index;

        // The shown number is one-based: index 2 displays "3".
        levelIndex.text = (index + 1).ToString("0");
        locked.SetActive(!isFree);
        if (!isFree)
        {
            levelIndex.gameObject.SetActive(false);
            locked.SetActive(true);
        }
        else
        {
            levelIndex.gameObject.SetActive(true);
            locked.SetActive(false);
        }

        if (isDone)
        {
            completed.SetActive(true);
        }
        else
        {
            completed.SetActive(false);
        }

        UpdateLock();
    }

    internal void UpdateLock()
    {
    
        if(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("video"))
        {   
        if(localIndex > 0)
           {
             
            // Shown only when the previous level of the current pack is active and this one is
            // not; for example, level index 3 shows it once index 2 is active and 3 is still
            // locked.
            unlockButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("video") && DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, (localIndex - 1)) && !DataManager.Instance.isLevelActive(DataManager.Instance.currentPack, localIndex));
           }
          else {
               // The first level of any pack after pack 0 gets the unlock button whenever a video
               // is available.
               if(localIndex==0&& DataManager.Instance.currentPack > 0)
               {
                unlockButton.SetActive(PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("video"));
               }
               
           }
    
        }
    }
  
}
