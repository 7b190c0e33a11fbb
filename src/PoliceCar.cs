/*
 * Declares a marker component that PoliceCarContainer uses to pick out police cars.
 */
using UnityEngine;
using DG.Tweening;

public class PoliceCar : MonoBehaviour {
}
