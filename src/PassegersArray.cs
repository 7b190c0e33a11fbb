/*
 * Passes an image index to Utils.SetActive. Awake uses the stored index; Show does so only for an
 * index below the array length and otherwise prints a message.
 */
using UnityEngine;

public class PassegersArray : MonoBehaviour
{
    public GameObject[] images;
    internal int index;
    void Awake()
    {
        Utils.SetActive(images, true, index);
    }

    public void Show(int index)
    {
        if (index < images.Length)
        { 
            Utils.SetActive(images, true, index);
        }
        else
        {
            print("Index is larger than image array length");
        }
    }
}
