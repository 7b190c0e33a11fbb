/*
 * Purchase-failed popup whose cancel action destroys its own GameObject immediately.
 */
using UnityEngine;

public class PurchaseFailed : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {

    }

    public void clickCancel()
    {
        DestroyImmediate(gameObject);
    }
}
