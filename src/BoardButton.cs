/*
 * Sets its label on enable to Board or Close Doors, depending on toggle.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoardButton : MonoBehaviour
{
	public Text text;

	internal bool toggle = true;

	protected void OnEnable()
	{
		if (toggle)
		{
			text.text = "Board";
		}
		else
		{
			text.text = "Close Doors";
		}
	}
}
