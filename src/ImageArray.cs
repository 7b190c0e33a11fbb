using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one of its sprites on an Image.
/// </summary>
public class ImageArray : MonoBehaviour
{
    public Sprite[] sprites;
    public Image image;

    public int index
    {
        set { image.sprite = sprites[value]; }
    }
}
