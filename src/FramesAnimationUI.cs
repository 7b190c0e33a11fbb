/*
 * Shows each sprite of frames on the image in turn, holding each for 1/frameRate seconds (about
 * 0.083 s at 12), then calls onDone once the last frame has had its wait.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Flip-book animation on a UI Image.
/// </summary>
public class FramesAnimationUI : MonoBehaviour
{
    public Sprite[] frames;
    public Image image;
    public float frameRate = 12;

    public void play(bool show, Action onDone)
    {
        // A false show leaves the object as it is, and StartCoroutine fails on an inactive object.
        if (show) gameObject.SetActive(true);
        StartCoroutine(playFrames(onDone));
    }

    IEnumerator playFrames(Action onDone)
    {
        foreach (Sprite frame in frames)
        {
            image.sprite = frame;
            // WaitForSeconds runs on scaled time, so a Time.timeScale of 0 stops the animation.
            yield return new WaitForSeconds(1f / frameRate);
        }
        if (onDone != null) onDone();
    }
}
