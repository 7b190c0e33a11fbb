using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Full-screen fade: covers the screen, runs the action, then uncovers when asked.
/// Runs on unscaled time so it works while the game is paused.
/// </summary>
public class TransitionAnim : MonoBehaviour
{
    public Image image;
    public float duration = 0.2f;

    float alpha;
    int direction;       // 1 covering, -1 uncovering, 0 still
    bool uncoverWhenCovered;
    Action onCovered;

    public void startTransition(Action action)
    {
        onCovered = action;
        uncoverWhenCovered = false;
        direction = 1;
        gameObject.SetActive(true);
    }

    public void endTransitionAnim()
    {
        if (direction == 1)
            uncoverWhenCovered = true;
        else if (gameObject.activeSelf)
            direction = -1;
    }

    void Update()
    {
        if (direction == 0) return;
        alpha = Mathf.Clamp01(alpha + direction * Time.unscaledDeltaTime / duration);
        Color c = image.color;
        image.color = new Color(c.r, c.g, c.b, alpha);
        if (direction == 1 && alpha >= 1)
        {
            direction = uncoverWhenCovered ? -1 : 0;
            Action action = onCovered;
            onCovered = null;
            if (action != null) action();
        }
        else if (direction == -1 && alpha <= 0)
        {
            direction = 0;
            gameObject.SetActive(false);
        }
    }
}
