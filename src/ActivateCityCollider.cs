/*
 * Switches a set of city collider objects on while a Player-tagged collider is inside this trigger
 * and off when it leaves; they also start off on enable and after ResetColliders.
 */
using UnityEngine;

public class ActivateCityCollider : MonoBehaviour, IResetColliders
{
	public GameObject[] cityColliders = new GameObject[0];

	void OnEnable()
	{
		Utils.SetActive(cityColliders, false);
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			Utils.SetActive(cityColliders, true);
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (other.CompareTag("Player"))
		{
			Utils.SetActive(cityColliders, false);
		}
	}

	public void ResetColliders()
	{
		foreach (var collider in cityColliders)
		{
			collider.SetActive(false);
		}
	}
}
