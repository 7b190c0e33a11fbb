/*
 * Tracks whether a package is broken. A collision with anything that is neither another package
 * nor part of a car skin marks it destroyed, and re-enabling resets it.
 */
using EVP;
using UnityEngine;

public class FrailPackage : MonoBehaviour
{
    bool destroyed;

    void OnEnable ()
    {
        destroyed = false;
    }

    void OnCollisionEnter (Collision collision)
    {
        if (!destroyed)
        {
            // Only the first contact point is checked.
            ContactPoint contactPoint = collision.contacts [0];
            if (contactPoint.otherCollider.gameObject.GetComponent<FrailPackage> () == null && contactPoint.otherCollider.gameObject.GetComponentInParent<CarSkinElement>() == null)
            { 
                destroyed = true;
            }
        }
    }

}
