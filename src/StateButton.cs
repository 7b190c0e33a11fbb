/*
 * Empty MonoBehaviour class with no members.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine;

public class StateButton : MonoBehaviour
{
}
