/*
 * Each frame, once local data has loaded, writes the stored diamond count followed by "$" into
 * coinsLabel.
 */
using UnityEngine;
using UnityEngine.UI;

public class CurrencyPanel : MonoBehaviour 
{
	#region Variables
	public Text coinsLabel;
	#endregion

	private void Update()
	{
		// Until loading finishes, the label keeps whatever text it already had.
		if(CustomUnitySingletonPersistent<LocalDataManager>.Instance.isDataLoaded)
			coinsLabel.text = DataManager. Instance.persistentObject.diamonds + "$";
	}
}
