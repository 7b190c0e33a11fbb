using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class MusicToggle : MonoBehaviour {
    public Toggle musicToggle;

    /// <summary>
    /// Each enable replaces the listener it added the last time, so updateMusic is registered once.
    /// </summary>
    void OnEnable()
    {
        musicToggle.isOn = CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled;
        musicToggle.onValueChanged.RemoveAllListeners();
        musicToggle.onValueChanged.AddListener(updateMusic);
    }

    public void updateMusic(bool newValue)
    {
        // Reads the toggle rather than newValue; both hold the same state during the callback.
        CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = musicToggle.isOn;
    }
}
