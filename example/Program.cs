// The start program: the Unity player's part for this game on the engine stand-in; typed commands on stdin.
using System;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Application.isMobilePlatform = true;
        string data = Environment.GetEnvironmentVariable("BUSGAME_DATA");
        if (string.IsNullOrEmpty(data))
        {
            string home = Environment.GetFolderPath(Environment.SpecialFolder.UserProfile);
            data = Path.Combine(string.IsNullOrEmpty(home) ? Path.GetTempPath() : home, ".busgame");
        }
        Directory.CreateDirectory(data);
        Application.persistentDataPath = data;
        Host.Echo = true;
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Frame();

        // Frames run in real time until the first line arrives; then each line is one command.
        Task<string> next = Console.In.ReadLineAsync();
        while (!next.IsCompleted && !Host.HasQuit)
        {
            Host.Frame();
            Thread.Sleep((int)(Host.FrameTime * 1000));
        }
        string line = next.Result;
        while (line != null && !Host.HasQuit)
        {
            string output = Commands.Run(line);
            if (!string.IsNullOrEmpty(output)) Console.WriteLine(output);
            if (Host.HasQuit) break;
            line = Console.In.ReadLine();
        }
        // End of input closes the game as a player closing the app would (OnApplicationQuit saves progress).
        if (!Host.HasQuit) Application.Quit();
    }
}
