using UnityEngine;

/// <summary>
/// A plain class without [Serializable], so Unity does not serialize fields of this type.
/// </summary>
public class StartPositions
{
    public Transform[] startPositions;
}
