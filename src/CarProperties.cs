/*
 * Cycles a car's paint through colorMaterial and writes the chosen material to every renderer in
 * carMesh; enabling the object resets the choice to index 0.
 */
using UnityEngine;

public class CarProperties : MonoBehaviour
{
	public Material[] colorMaterial;
	public Renderer[] carMesh;

	internal int index;
	// Use this for initialization
	void OnEnable ()
	{
		index = 0;
		ChangeMaterial (index);
	}

	internal void NextColor(){
		// Wraps forward, so with three materials index 2 goes back to 0.
		if (index < colorMaterial.Length - 1) {
			index++;
			ChangeMaterial (index);
		} else {
			index=0;
			ChangeMaterial (index);
		}
	}
	internal void PreviousColor(){
		if (index > 0) {
			index--;
			ChangeMaterial (index);
		} else {
			index = colorMaterial.Length - 1;
			ChangeMaterial (index);
		}
	}


	private void ChangeMaterial(int index){
		foreach (var mesh in carMesh) {
			mesh.sharedMaterial = colorMaterial [index];
		}
	}
}
