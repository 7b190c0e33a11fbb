using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class MusicToggle : MonoBehaviour {
    public Toggle musicToggle;

    /// <summary>
    /// Each enable adds another listener, so repeated enables register updateMusic several times.
    /// </summary>
    void OnEnable()
    {
        musicToggle.isOn = CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled;
        musicToggle.onValueChanged.AddListener(updateMusic);
    }

    public void updateMusic(bool newValue)
    {
        // Reads the toggle rather than newValue; both hold the same state during the callback.
        CustomUnitySingletonPersistent<SoundManager>.Instance.musicEnabled = musicToggle.isOn;
    }
}
