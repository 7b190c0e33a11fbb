/*
 * Empty component whose regions contain no fields, methods or Unity callbacks.
 */
using UnityEngine;

public class Credits : MonoBehaviour 
{
	#region Class Variables
	#endregion
	#region Variables
	#endregion
	#region Mono
	#endregion
}
