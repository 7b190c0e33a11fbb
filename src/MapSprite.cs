/*
 * Shows a map's one-based number in an optional title and selects its image from an ImageArray by
 * index.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine;

public class MapSprite : MonoBehaviour
{
    public Text title;
    public ImageArray map;

    public void setSprite(int index)
    {
        if (title != null)
            title.text = (index + 1).ToString();

        map.index = index;
    }
}
