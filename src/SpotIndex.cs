using UnityEngine;

public class SpotIndex : MonoBehaviour
{
    /// <summary>
    /// Holds one integer per object and acts on nothing itself.
    /// </summary>
    public int spotIndex;
}
