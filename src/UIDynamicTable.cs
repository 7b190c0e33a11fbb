/*
 * Creates number active copies of a hidden template under this object and keeps them in a list.
 * The list is built lazily on its first read and rebuilt by each refresh call, which destroys the
 * old copies first.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds number copies of a template element under itself.
/// </summary>
public class UIDynamicTable : MonoBehaviour
{
    public GameObject element;
    public int number;

    List<GameObject> _elementsList;

    public List<GameObject> elementsList
    {
        get
        {
            if (_elementsList == null) refresh();
            return _elementsList;
        }
    }

    public void refresh()
    {
        if (_elementsList != null)
            foreach (GameObject old in _elementsList)
                DestroyImmediate(old);
        _elementsList = new List<GameObject>();
        // The template is hidden so only the copies show.
        element.SetActive(false);
        // A number of 0 or less leaves an empty list.
        for (int i = 0; i < number; i++)
        {
            GameObject copy = Instantiate(element);
            // With an element named Row and a number of 3, the copies are named Row_0, Row_1 and
            // Row_2.
            copy.name = element.name + "_" + i;
            // Passing false keeps each copy's local position, rotation and scale rather than its
            // world placement.
            copy.transform.SetParent(transform, false);
            copy.SetActive(true);
            _elementsList.Add(copy);
        }
    }
}
