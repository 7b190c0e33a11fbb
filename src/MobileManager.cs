/*
 * Connects the app to native mobile features through one persistent singleton. On a device it
 * enables immersive mode and cancels pending local notifications at awake, then copies the stored
 * Apple id into the iOS native settings at start. The helper methods build native message, yes/no
 * and rate-us popups and pass each closing result to callbacks supplied by the caller. rateThisApp
 * checks a persisted flag, shows the rate popup, and reports the chosen answer to analytics. Both
 * pausing and quitting call the local notification scheduling step.
 */
#region

using System;
using System.Collections.Generic;
using UnityEngine;

#endregion

public class MobileManager : PersistentLocalSingleton<MobileManager>
{
    internal int transitionsForRate;

   protected override void CustomAwake()
    {
        // In the editor none of the platform calls below run, so immersive mode stays off and
        // notifications are not cancelled.
        if(Application.isEditor)return;
        SA_Singleton<ImmersiveMode>.Instance.EnableImmersiveMode();
        SA_Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications();        
    }
    protected override void CustomStart()
    {
        if(Application.isEditor)return;
        // Copies the Apple id from local data into the iOS native settings. The editor returns
        // early above.
        IOSNativeSettings.Instance.AppleId = CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.appleId; 
    }

    #region Notifications
    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
	{
		// Logs the notification text and sends a RemoteNotificationClick event keyed by the
		// message. additionalData and isActive are not read.
		print("The message sent is : " + message);        
        PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("RemoteNotificationClick",
            new Dictionary<string, object>() { { "Message", message } });
	}

    void OnApplicationQuit()
    {
        scheduleLocalNotifications();
    }

    void OnApplicationPause(bool paused)
    {
        // Only going into pause schedules notifications. Resuming, with paused set to false, does
        // nothing here.
        if (paused)
        {
            scheduleLocalNotifications();
        }
    }

    void scheduleLocalNotifications()
    {
       
    }
    #endregion
    void Update()
    {
       
    }

    public void nativeMessage(string title, string message, Action onClose = null, string ok = "Ok")
    {
        MobileNativeMessage messageDialog = new MobileNativeMessage(title, message, ok);
        // onClose is combined with OnComplete, so a null onClose leaves the handler unchanged.
        messageDialog.OnComplete += onClose;
    }
    public void nativeDialog(string title, string message,
        Action onClose = null, Action onClickNo = null, Action onClickYes = null, string textNo = "No", string textYes = "Yes")
    {
        MobileNativeDialog dialog = new MobileNativeDialog(title, message, textYes, textNo);
        // The handler clears itself first so that a later completion does not call back again.
        // onClose always runs before the yes or no callback, and any result other than YES or NO
        // triggers only onClose.
        dialog.OnComplete = (MNDialogResult result) =>
        {
            dialog.OnComplete = null;
            Debug.Log("Mobile Dialog was just closed " + result);
            if (onClose != null)
                onClose();

            switch (result)
            {
                case MNDialogResult.YES:
                    if (onClickYes != null)
                        onClickYes();
                    break;
                case MNDialogResult.NO:
                    if (onClickNo != null)
                        onClickNo();
                    break;
            }
        };
    }
    void showRatePopUp(string title, string message, Action onComplete = null, Action onRated = null, Action onRemind = null, Action onDeclined = null,
        string textYes = "Rate!", string textLater = "Later", string textNo = "No")
    {

        MobileNativeRateUs ratePopUp =
            new MobileNativeRateUs(title, message, textYes, textLater, textNo);

        ratePopUp.SetAndroidAppUrl("market://details?id=" + CustomUnitySingletonPersistent<LocalDataManager>.Instance.bundleId);
        ratePopUp.SetAppleId(CustomUnitySingletonPersistent<LocalDataManager>.Instance.localData.appleId);

        // As in nativeDialog, the handler detaches itself, then runs onComplete before the
        // callback for the pressed button. Results other than RATED, REMIND or DECLINED run only
        // onComplete.
        ratePopUp.OnComplete = (MNDialogResult result) =>
        {
            Debug.Log("Complete rate Pop Up!");
            ratePopUp.OnComplete = null;
            if (onComplete != null)
            {
                onComplete();
            }
            switch (result)
            {
                case MNDialogResult.RATED:
                    Debug.Log("Rate button pressed");
                    if (onRated != null)
                    {
                        onRated();
                    }
                    break;
                case MNDialogResult.REMIND:
                    Debug.Log("Remind button pressed");
                    if (onRemind != null)
                    {
                        onRemind();
                    }
                    break;
                case MNDialogResult.DECLINED:
                    Debug.Log("Decline button pressed");
                    if (onDeclined != null)
                    {
                        onDeclined();
                    }
                    break;
            }

        };
        // The popup is shown only after its completion handler has been assigned.
        ratePopUp.Start();

    }
    public void rateThisApp()
    {
        // Once the persisted hasRatedApp flag is set, this does nothing. Only the rate answer sets
        // the flag, so choosing remind or decline lets the prompt show again on a later call.
        if (!CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.hasRatedApp)
        {
            string title = "Like this game?";
            string message = "Please rate to support future updates!";
            // No onComplete callback is passed. The three lambdas map in order to rated, remind
            // and declined, and each sends a RateThisApp event with its own Response value.
            showRatePopUp(title, message, null, () => {

                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("RateThisApp",
               new Dictionary<string, object>() { { "Response", "rated" } });

                CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.hasRatedApp = true;                
            },()=>
            {

                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("RateThisApp",
               new Dictionary<string, object>() { { "Response", "remind" } });
                
            },()=> {
                PersistentLocalSingleton<AnalyticsManager>.Instance.SendEventHit("RateThisApp",
               new Dictionary<string, object>() { { "Response", "declined" } });
               
            },"Rate!","Later","No");
        }
    }
    /// <summary>
    /// Forwards to MNP with default text when the caller gives none. hidePreloader closes it.
    /// </summary>
    public void showPreloader(string title="Loading",string message="Wait 2 seconds please")
    {			
			MNP.ShowPreloader(title, message);
    }

    public void hidePreloader()
    {
        MNP.HidePreloader();
    }
}
