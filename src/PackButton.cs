/*
 * Pack button that shows a one-based pack number, switches its locked and free object sets
 * according to isFree, and rebinds its click to report its index.
 */
using System;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine;

public class PackButton : MonoBehaviour
{
    public Text title;
    public GameObject[] locked;
    public GameObject[] free;

    public void setButton(int index, bool isFree, Action<int> clickAction)
    {
        title.text = (index + 1).ToString();
        Utils.SetActive(locked, !isFree);
        Utils.SetActive(free, isFree);

        // Removing old listeners first keeps repeated setButton calls from stacking handlers.
        GetComponent<Button>().onClick.RemoveAllListeners();
        GetComponent<Button>().onClick.AddListener(
            delegate { clickAction(index); }
        );       
    }
}
