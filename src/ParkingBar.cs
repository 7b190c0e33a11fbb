/*
 * Holds references for the parking countdown display and clears the timer text each time it is
 * enabled.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine;

public class ParkingBar : MonoBehaviour
{
    public GameObject countDownObject;
    public Slider progressBar;
    public Text timerLabel;

    void OnEnable()
    {
        timerLabel.text = string.Empty;
    }
}
