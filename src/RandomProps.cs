/*
 * Each time it is enabled, shows one randomly chosen skin object, assigns a random shared mesh,
 * and optionally turns the object to a random Y angle.
 */
using UnityEngine;

[RequireComponent(typeof(SkinnedMeshRenderer))]
public class RandomProps : MonoBehaviour {
    [SerializeField]
    public GameObject[] skins;
    [SerializeField]
    public Mesh[] meshes;
    [SerializeField]
    public bool randomRotationY = true;

    void OnEnable() {
        if (skins != null && skins.Length > 0) {
            int index = Random.Range(0, skins.Length);
            // Only the chosen skin stays active, and all others are hidden.
            for (int i = 0; i < skins.Length; i++) skins[i].SetActive(i==index);
        }
        if (meshes != null && meshes.Length > 0) {
            gameObject.GetComponent<SkinnedMeshRenderer>().sharedMesh = meshes[Random.Range(0, meshes.Length)];
        }
        // The integer Range excludes 359, so angles run 0 to 358.
        if (randomRotationY) Utils.setEulerY(transform,Random.Range(0, 359));
    }
}
