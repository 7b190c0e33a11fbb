/*
 * Hides every object in the backfires array when the component starts.
 */
using UnityEngine;

public class BackfiresContainer : MonoBehaviour
{
	public GameObject[] backfires;
	void Start ()
	{
		foreach (var backfire in backfires) {
			backfire.SetActive (false);
		}
	}
}
