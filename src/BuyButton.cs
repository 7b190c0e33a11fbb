/*
 * Declares a MonoBehaviour that has no fields or methods of its own.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BuyButton : MonoBehaviour	{
}
