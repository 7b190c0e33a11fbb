using UnityEngine;

/// <summary>
/// Declares no members, so only its presence on an object matters.
/// </summary>
public class RadioButtonChangeTexture : MonoBehaviour
{
}
