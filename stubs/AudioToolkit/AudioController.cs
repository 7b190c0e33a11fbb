// Stand-in for the audio toolkit's static AudioController: keeps the playing music and category volumes, logs each change.
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
    static readonly Dictionary<string, float> volumes = new Dictionary<string, float>();

    public static string CurrentMusic { get; private set; }

    static AudioController() { Host.Resetting += () => { volumes.Clear(); CurrentMusic = null; }; }

    public static float GetCategoryVolume(string category)
    {
        float v;
        return volumes.TryGetValue(category, out v) ? v : 1f;
    }

    public static void SetCategoryVolume(string category, float volume)
    {
        volumes[category] = volume;
        Debug.Log("Audio: category " + category + " volume " + volume);
    }

    public static bool IsPlaying(string name) { return CurrentMusic == name; }

    /// <summary>
    /// This only records the name and logs it, unlike the audio toolkit, which plays the music
    /// clip.
    /// </summary>
    public static void PlayMusic(string name)
    {
        CurrentMusic = name;
        Debug.Log("Audio: music " + name + " plays");
    }

    public static void StopMusic()
    {
        if (CurrentMusic != null) Debug.Log("Audio: music " + CurrentMusic + " stops");
        CurrentMusic = null;
    }
}
