/*
 * In Awake, collects the direct children that carry a PoliceCar into policeCars. Each time it is
 * enabled, it reactivates every direct child, whether or not it is a police car.
 */
using UnityEngine;
using System.Collections.Generic;

public class PoliceCarContainer : MonoBehaviour {

    internal List<Transform> policeCars = new List<Transform> ();

    void Awake ()
    {    
        foreach (Transform car in transform) {
            if (car.GetComponent<PoliceCar> () != null) {
                policeCars.Add (car);    
            }    
        }
    }

    private void OnEnable ()
    {
        foreach (Transform car in transform) {
            car.gameObject.SetActive (true);
        }
    }
}
