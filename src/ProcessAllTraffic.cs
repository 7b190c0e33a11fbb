using UnityEngine;

/// <summary>
/// Puts every traffic car under this object back on its path.
/// </summary>
public class ProcessAllTraffic : MonoBehaviour
{
    public void ReactivateAllCars()
    {
        reactivate(transform);
    }

    void reactivate(Transform parent)
    {
        foreach (Transform child in parent)
        {
            SWS.splineMove car = child.GetComponent<SWS.splineMove>();
            if (car != null)
            {
                car.gameObject.SetActive(true);
                car.ResetToStart();
                Rigidbody body = car.GetComponent<Rigidbody>();
                if (body != null)
                {
                    body.isKinematic = true;
                    body.useGravity = false;
                }
                car.StartMove();
            }
            reactivate(child);
        }
    }
}
