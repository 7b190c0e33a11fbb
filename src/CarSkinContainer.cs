using UnityEngine;

/// <summary>
/// Car skin container.
/// </summary>
public class CarSkinContainer : MonoBehaviour {

	/// <summary>
	/// The cars.
	/// </summary>
	public CarSkinElement[] cars;
	/// <summary>
	/// The current skin.
	/// </summary>
	internal CarSkinElement currentSkin;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake () {
		// The saved car index must be within cars, or this throws.
		currentSkin = cars [DataManager.Instance.persistentObject.currentCar];
		currentSkin.GetComponent<CarSkinMaterial> ().setMaterial (DataManager.Instance.persistentObject.currentColor [DataManager.Instance.persistentObject.currentCar]);
		// Exactly one skin, the saved one, stays active.
		for (int i = 0; i < cars.Length; i++) {
			if (i == DataManager.Instance.persistentObject.currentCar) {
				cars [i].gameObject.SetActive(true);
			} else{
				cars [i].gameObject.SetActive(false);
            }
		}
	}

	// Use this for initialization
	void Start () {
	
	}
}
