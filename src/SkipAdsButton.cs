/*
 * Empty MonoBehaviour class with no members.
 */
using UnityEngine;

public class SkipAdsButton : MonoBehaviour
{

}
