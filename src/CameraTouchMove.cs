/*
 * Declares an empty component with region markers but no fields or behaviour.
 */
using UnityEngine;

public class CameraTouchMove : MonoBehaviour 
{
	#region Class Variables
	#endregion
	#region Variables
	#endregion
	#region Mono
	#endregion
}
