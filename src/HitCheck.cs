/*
 * Component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class HitCheck : MonoBehaviour 
{
	void Start()
	{
	}

	void Update()
	{
	}
}
