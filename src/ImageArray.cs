using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one of its sprites on an Image.
/// </summary>
public class ImageArray : MonoBehaviour
{
    public Sprite[] sprites;
    public Image image;

    int _index;

    public int index
    {
        get { return _index; }
        set
        {
            _index = value;
            image.sprite = sprites[value];
        }
    }
}
