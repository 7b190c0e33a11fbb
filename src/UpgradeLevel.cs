/*
 * On enable, paints carMesh with the material from colorMaterial that the saved currentColor entry
 * of the current car selects.
 */
using UnityEngine;

public class UpgradeLevel : MonoBehaviour
{
	public Material[] colorMaterial;
	public Renderer[] carMesh;

	void OnEnable ()
	{
		// Both branches apply the same material; a single renderer takes the else path.
		if (carMesh.Length > 1) {
			foreach (var mesh in carMesh) {
				mesh.sharedMaterial = colorMaterial [DataManager.Instance.persistentObject.currentColor[DataManager.Instance.persistentObject.currentCar]];
					}
		} else {
			carMesh [0].sharedMaterial = colorMaterial [DataManager.Instance.persistentObject.currentColor [DataManager.Instance.persistentObject.currentCar]];
			}
	}
}
