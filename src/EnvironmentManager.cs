/*
 * Singleton that calls ResetColliders on the IResetColliders component that each city entry must
 * carry.
 */
using UnityEngine;

public class EnvironmentManager : CustomUnitySingleton<EnvironmentManager>
{
	public GameObject[] city;

	public void ResetMap()
	{
		foreach(var colliderManagement in city)
		{
			colliderManagement.GetComponent<IResetColliders>().ResetColliders();
		}
	}
}
