/*
 * Component whose public OnEnable method has an empty body.
 */
using UnityEngine;

public class NeedleScript : MonoBehaviour
{
	public void OnEnable()
	{
	}
}
