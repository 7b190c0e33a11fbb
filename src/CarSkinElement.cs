/*
 * Declares a marker component; FrailPackage looks for it among a collider's parents.
 */
using UnityEngine;

public class CarSkinElement : MonoBehaviour {
    

}
