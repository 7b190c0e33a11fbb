/*
 * Makes the attached Button call clickAction(index) on click, replacing any earlier listeners.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorButton : MonoBehaviour
{
	public void setButton(int index, System.Action<int> clickAction)
	{
		GetComponent<Button>().onClick.RemoveAllListeners();
		GetComponent<Button>().onClick.AddListener(delegate {
			clickAction(index);
		});
	}
}
