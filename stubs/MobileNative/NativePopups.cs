// Stand-in for the mobile native plug-ins: pop-ups print themselves and wait until the host answers one button.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum MNDialogResult { YES, NO, RATED, REMIND, DECLINED }

public static class NativePopups
{
    class Popup { public string title; public Action<MNDialogResult> done; }
    static readonly List<Popup> open = new List<Popup>();

    static NativePopups() { Host.Resetting += () => open.Clear(); }

    // Title of the open pop-up (the oldest one still open), or null.
    public static string Open { get { return open.Count > 0 ? open[0].title : null; } }

    internal static void Show(string title, string message, Action<MNDialogResult> done, params string[] buttons)
    {
        open.Add(new Popup { title = title, done = done });
        Debug.Log("Pop-up \"" + title + "\": " + message + " [" + string.Join("] [", buttons) + "]");
    }

    // Closes the open pop-up with a MNDialogResult name and calls its OnComplete; false when none is open.
    public static bool Answer(string result)
    {
        MNDialogResult r;
        if (open.Count == 0 || !Enum.TryParse(result, true, out r)) return false;
        var p = open[0];
        open.RemoveAt(0);
        Debug.Log("Pop-up \"" + p.title + "\" answered " + r);
        p.done(r);
        return true;
    }
}

public class MobileNativeMessage
{
    public event Action OnComplete;

    public MobileNativeMessage(string title, string message, string ok = "Ok")
    {
        NativePopups.Show(title, message, r => { if (OnComplete != null) OnComplete(); }, ok + ": any answer");
    }
}

public class MobileNativeDialog
{
    public Action<MNDialogResult> OnComplete;

    public MobileNativeDialog(string title, string message, string yes = "Yes", string no = "No")
    {
        NativePopups.Show(title, message, r => { if (OnComplete != null) OnComplete(r); }, yes + ": YES", no + ": NO");
    }
}

public class MobileNativeRateUs
{
    public Action<MNDialogResult> OnComplete;
    readonly string title, message, yes, later, no;
    string appUrl, appleId;

    public MobileNativeRateUs(string title, string message, string yes, string later, string no)
    {
        this.title = title; this.message = message; this.yes = yes; this.later = later; this.no = no;
    }

    public void SetAndroidAppUrl(string url) { appUrl = url; }
    public void SetAppleId(string id) { appleId = id; }

    public void Start()
    {
        NativePopups.Show(title, message, r =>
        {
            // Opens the Android URL on every platform. appleId is stored but unused here, unlike
            // the plug-in, which uses it on iOS.
            if (r == MNDialogResult.RATED) Application.OpenURL(appUrl);
            if (OnComplete != null) OnComplete(r);
        }, yes + ": RATED", later + ": REMIND", no + ": DECLINED");
    }
}

public static class MNP
{
    public static bool PreloaderShown { get; private set; }

    static MNP() { Host.Resetting += () => PreloaderShown = false; }

    public static void ShowPreloader(string title, string message) { PreloaderShown = true; Debug.Log("Preloader shown: " + title + ": " + message); }
    public static void HidePreloader() { PreloaderShown = false; Debug.Log("Preloader hidden"); }
}
