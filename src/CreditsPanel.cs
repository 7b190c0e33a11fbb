/*
 * Component whose Start and Update callbacks have empty bodies, so it does nothing.
 */
using UnityEngine;


public class CreditsPanel : MonoBehaviour 
{
	#region Class Vars

	#endregion


	#region Vars

	#endregion


	#region Mono

	void Start()
	{
	
	}
	
	void Update () 
	{

	}
	#endregion
}
