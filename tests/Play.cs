// Starts the game from scene 0 on the example's scenes and drives it with the start's typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    // A fresh start with its own save folder (or the given one, to start again on a saved game).
    public static string Start(string dataPath = null)
    {
        Host.Echo = false;
        Host.Reset();
        Application.isMobilePlatform = true;
        Application.persistentDataPath = dataPath ?? Directory.CreateTempSubdirectory("busgame").FullName;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Wait(3);
        return Application.persistentDataPath;
    }

    // Runs typed commands, one a line; returns what the last one printed.
    public static string Do(params string[] lines)
    {
        string output = "";
        foreach (var line in lines) output = Commands.Run(line);
        return output;
    }

    public static T Find<T>(string name) where T : Component { return Host.Find(name).GetComponent<T>(); }

    public static string Text(string name) { return Find<UnityEngine.UI.Text>(name).text; }

    public static bool Logged(string part) { return Host.Log.Any(l => l.Contains(part)); }

    // From the title into career level 1 (pack 0, level 0), past the tutorial.
    public static void EnterCareerLevel(int level = 0)
    {
        Do("click Career", "click Level_" + level, "wait 1", "click Play", "wait 1");
        if (Host.Find("OK") != null) Do("click OK");
    }

    // Puts the bus at rest at (x, 0, z) facing the given heading, as a respawn there would.
    public static void PlaceBus(float x, float z, float heading)
    {
        Host.Find("Bus1").transform.position = new Vector3(x, 0, z);
        Host.Find("Bus1").transform.eulerAngles = new Vector3(0, heading, 0);
        Do("click Respawn");
    }

    public static void WaitFor(string name, float seconds = 20)
    {
        for (float t = 0; t < seconds && Host.Find(name) == null; t += 0.1f) Do("wait 0.1");
        Assert.NotNull(Host.Find(name));
    }

    // Rolls slowly over the next station's spot, where the board button shows.
    public static void RollToStation()
    {
        Do("press Throttle", "wait 1.5", "release Throttle");
        WaitFor("Board");
    }
}
