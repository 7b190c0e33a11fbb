/*
 * Recolours a car skin by applying one material index to several renderers, and shows the spot
 * light only for index 2.
 */
using UnityEngine;

public class CarSkinMaterial : MonoBehaviour {

	[System.Serializable]
	public class GameObjectMaterial{

		public GameObject gameObject;
		public Material[] materials;

		public void setMaterial(int index){
			// Each entry's materials array needs more than index elements; assigning .material
			// gives the renderer its own material instance.
			gameObject.GetComponent<Renderer> ().material = materials [index];
		}
	}

	public GameObjectMaterial[] objects;
	public GameObject spotLight;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void setMaterial(int index){
		foreach (GameObjectMaterial objectMaterial in objects) {
			objectMaterial.setMaterial (index);
		}

		spotLight.SetActive (index == 2);
	}
}
