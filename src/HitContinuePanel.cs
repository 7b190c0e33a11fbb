/*
 * Empty MonoBehaviour class with no members, usable only as a component on a GameObject.
 */
using UnityEngine;

public class HitContinuePanel : MonoBehaviour
{
}
