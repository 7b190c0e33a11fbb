// Stand-in for the ad, analytics and house-ad services: they log what they are asked and grant video rewards.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class GlobalAdManager : PersistentLocalSingleton<GlobalAdManager>
{
    public bool hasVideo(string placement) { return true; }

    public void showVideoAds(Action reward, string placement = "video")
    {
        Debug.Log("Ads: video " + placement + " watched");
        if (reward != null) reward();
    }

    public void showInterstitial(int index, string placement) { Debug.Log("Ads: interstitial " + index + " " + placement); }
}

public class AnalyticsManager : PersistentLocalSingleton<AnalyticsManager>
{
    public static readonly List<string> Events = new List<string>();

    static AnalyticsManager() { Host.Resetting += () => Events.Clear(); }

    static void Record(string name, Dictionary<string, object> values)
    {
        string line = name + (values == null ? "" : " " + string.Join(", ", values.Select(kv => kv.Key + "=" + kv.Value)));
        Events.Add(line);
        Debug.Log("Analytics: " + line);
    }

    public void SendEventHit(string name, Dictionary<string, object> values) { Record(name, values); }
    public void changeScreen(string name, Dictionary<string, object> values) { Record(name, values); }
    public void levelEvent(string name, int value) { Record(name, new Dictionary<string, object> { { "Value", value } }); }
}

public class ZenmerexGamesManager : CustomUnitySingletonPersistent<ZenmerexGamesManager>
{
    public void showownad() { Debug.Log("House ad shown"); }
}
