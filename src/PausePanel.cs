/*
 * Empty MonoBehaviour class with no fields or methods.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PausePanel : MonoBehaviour
{
}
