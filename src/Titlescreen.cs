/*
 * Title screen that, when enabled, turns on the UI audio listener, makes the menu the base panel
 * and, after the first session, calls showownad. It offers the game modes: career is set directly,
 * while arcade is either bought for 5000 diamonds or, if already owned, entered by opening level
 * select. UnlockEverything marks every level and car as owned in the persistent data.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class Titlescreen : MonoBehaviour
{
    public GameObject menuPanel;

    void OnEnable()
    {
        CustomUnitySingleton<UserInterface>.Instance.audioListener.enabled = true;
        CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled();
        CustomUnitySingleton<UserInterface>.Instance.setBasePanel(menuPanel);

        if (!DataManager.Instance.persistentObject.isFirstSession)
        {
            //show own ad every start time rather than first launch;
            CustomUnitySingletonPersistent<ZenmerexGamesManager>.Instance.showownad();
        }
    }

    PersistentObjectData persistentObject { get { return DataManager.Instance.persistentObject; } }
	
	public void UnlockEverything()
	{
		for (int i = 0; i < persistentObject.unlockLevels.Length; ++i)
		{
			persistentObject.unlockLevels[i] = true;
		}

		for(int i = 0; i < persistentObject.boughtCars.Length; ++i)
		{
			persistentObject.boughtCars[i] = true;
		}
	}

	public void SetArcade()
	{
        if (!persistentObject.arcadeMode)
        {
            // With fewer than 5000 diamonds the store panel opens and nothing is unlocked.
            if (persistentObject.diamonds >= 5000)
            {
                DataManager.Instance.AwardMoney(false, 5000);
                DataManager.Instance.UnlockArcade();
                // The menu's arcade button is toggled after unlocking so it shows the new state.
                menuPanel.GetComponentInChildren<ArcadeButtonScript>().ToggleStatus();
            }
            else
            {
                CustomUnitySingleton<UserInterface>.Instance.goToPanel(CustomUnitySingleton<UserInterface>.Instance.storePanel);
            }
        }
        else
        {
           // An already-owned arcade still calls UnlockArcade before switching mode and opening
           // level select.
           DataManager.Instance.UnlockArcade();
           DataManager.Instance.SetArcade();
           CustomUnitySingleton<UserInterface>.Instance.goToPanel( CustomUnitySingleton<UserInterface>.Instance.levelSelect);
        }
	}

    public void SetCareer()
    {
        DataManager.Instance.SetCareer();
    }
}
