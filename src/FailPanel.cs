/*
 * Shows the nextLevel object only when the ad manager reports a "video" ad available.
 */
using UnityEngine;
using UnityEngine.UI;
public class FailPanel : MonoBehaviour 
{

	
	
	#region Variables
	public Text placeLabel;
	public GameObject nextLevel;
	#endregion
	
	#region Mono
	
	#endregion
	
	private void OnEnable()
	{
		 // This runs on every enable, so ad availability is checked again each time the panel
		 // appears.
		 Utils.setVisible(nextLevel, PersistentLocalSingleton<GlobalAdManager>.Instance.hasVideo("video"));
	}

}
