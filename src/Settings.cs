/*
 * Settings panel that copies SoundManager's music and sound flags and the stored steering position
 * into toggles, and writes changes back. The position toggles work as one choice: only the toggle
 * whose index equals steerPosition starts on, and turning one on stores its index and asks a
 * running GameController to update its controls. Sensitivity changes and progress reset pass
 * straight through to DataManager.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

/// <summary>
/// Each enable replaces the listeners it added the last time, so reopening the panel adds no duplicates.
/// </summary>
public class Settings : MonoBehaviour
{
    public Toggle musicToggle;
    public Toggle soundToggle;

    public Toggle[] positionToggles;

    void OnEnable()
    {
        musicToggle.isOn = CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled;
        musicToggle.onValueChanged.RemoveAllListeners();
        musicToggle.onValueChanged.AddListener(updateMusic);

        soundToggle.isOn = CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled;
        soundToggle.onValueChanged.RemoveAllListeners();
        soundToggle.onValueChanged.AddListener(updateSound);

        for (int i = 0; i < positionToggles.Length; i++)
        {
            positionToggles[i].isOn = (i == DataManager.Instance.persistentObject.steerPosition);
            // Each lambda captures its own copy, since the for-loop variable is shared and would
            // read as positionToggles.Length once the loop ends.
            var index = i;
            positionToggles[i].onValueChanged.RemoveAllListeners();
            positionToggles[i].onValueChanged.AddListener((bool a) =>
            {
                updatePositionToggles(index);
            });
        }
    }

    public void updateMusic(bool newValue)
    {
        CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = musicToggle.isOn;
    }

    public void updateSound(bool newValue)
    {
        CustomUnitySingletonPersistent<SoundManager>.Instance.soundEnabled = soundToggle.isOn;
    }

    public void resetProgress()
    {
        DataManager.Instance.resetProgress();
    }

    public void resetTransactions()
    {
    }

    public void updatePositionToggles(int index)
    {
        // A toggle turning off is ignored, so only the newly selected one sets steerPosition.
        if (positionToggles[index].isOn)
        {
            DataManager.Instance.persistentObject.steerPosition = index;

            // The control update is skipped when no GameController instance exists.
            if(CustomUnitySingleton<GameController>.hasInstance)
            {
                CustomUnitySingleton<GameController>.Instance.UpdateControls();
            }
        }
    }

    public void updateSensitivity(float value)
    {
        DataManager.Instance.persistentObject.steerSensitivity = value;
    }
}
