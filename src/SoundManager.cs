/*
 * Keeps the music and sound category volumes in AudioController in step with the persisted
 * settings in BaseDataManager. Pausing sets both categories to zero without changing the saved
 * values, and restoring reapplies the saved values only after a pause. The enabled flags write a
 * volume of 1 or 0 and read back as on when the saved volume is above 0.1. A track index cycles
 * through a fixed list of ambiance music names.
 */
#region

using UnityEngine;
using DG.Tweening;

#endregion

public class SoundManager : CustomUnitySingletonPersistent<SoundManager>
{
    const string musicCategoryName = "Music";
    const string soundCategoryName = "Sound";

    /// <summary>
    /// Index into startMusicName. It stays in the range 0 to 3 because ChangeMusicClip wraps it.
    /// </summary>
    internal int currentMusic;

    internal string[] startMusicName = new string[] { "AmbianceMusic1", "AmbianceMusic2", "AmbianceMusic3", "AmbianceMusic4" };

    /// <summary>
    /// Set only by pauseAllMusic, so that calling restoreMusic without a prior pause leaves the
    /// current volumes alone.
    /// </summary>
    internal bool isPaused=false;

    public void pauseAllMusic()
    {
        isPaused = true;
        AudioController.SetCategoryVolume(musicCategoryName, 0);
        AudioController.SetCategoryVolume(soundCategoryName, 0);
    }

    public void restoreMusic()
    {
        if(isPaused)
        {
            isPaused = false;
            AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume);
            AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume);
        }
        
    }

    /* Volume getter/setter */
    public float musicVolume { get { return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume; } 
        set
        {
            // Saves and applies the volume. Also starts the current track if it is not playing.
            CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume = value;
            AudioController.SetCategoryVolume(musicCategoryName, value);
            // The current track is started only if it is not already playing, so a volume change
            // does not restart it.
            if(!AudioController.IsPlaying(startMusicName[currentMusic]))
            AudioController.PlayMusic(startMusicName[currentMusic]);
        } }
    /* Volume getter/setter */
    public float soundVolume { get { return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume; } 
        set
        {
            CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume = value;
            AudioController.SetCategoryVolume(soundCategoryName, value);
        } }

    public bool musicEnabled
    {
        get
        {
            // A saved volume of 0.05 reads as disabled, and 0.1 itself also reads as disabled.
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume > 0.1f;
        }
        set
        {
            // Goes through the musicVolume setter, so enabling sets full volume 1.0, which
            // replaces any earlier level, saves it, and starts the current track.
            musicVolume = value ? 1.0f : 0.0f;
        }
    }

    public bool soundEnabled
    {
        get
        {
            return CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume > 0.1f;
        }
        set
        {
            soundVolume = value ? 1.0f : 0.0f;
        }
    }

    protected override void Start()
    {
        AudioController.SetCategoryVolume(musicCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.musicVolume);
        AudioController.SetCategoryVolume(soundCategoryName, CustomUnitySingletonPersistent<BaseDataManager>.Instance.persistentObject.soundVolume);
        // Plays the first name. currentMusic starts at 0, so it points to this same track.
        AudioController.PlayMusic(startMusicName[0]);
        
    }
    public void restartMusic()
    {
        AudioController.PlayMusic(startMusicName[currentMusic]);
    }

    public void ChangeMusicClip()
    {
        // With four names, index 3 wraps to 0 and every other index moves up by one.
        if (currentMusic < startMusicName.Length - 1)
            currentMusic++;
        else
            currentMusic = 0;
   
        // Stops the current music before playing the next track.
        AudioController.StopMusic();
        AudioController.PlayMusic(startMusicName[currentMusic]);

    }
}
