/*
 * Each time it is enabled, assigns a random material as the shared material of the
 * SkinnedMeshRenderer.
 */
using UnityEngine;

public class RandomTexture : MonoBehaviour {
    #region Serialize variables
    [SerializeField]
    public Material[] materials;
    #endregion
    void OnEnable() {
        transform.GetComponent<SkinnedMeshRenderer>().sharedMaterial = materials[Random.Range(0, materials.Length)];
    }
}
