/*
 * Declares a MonoBehaviour that has no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class ButtonState : MonoBehaviour {
    
}
