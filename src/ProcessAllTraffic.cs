using UnityEngine;

/// <summary>
/// Puts every traffic car under this object back on its path.
/// </summary>
public class ProcessAllTraffic : MonoBehaviour
{
    public void ReactivateAllCars()
    {
        foreach (SWS.splineMove car in GetComponentsInChildren<SWS.splineMove>(true))
        {
            car.gameObject.SetActive(true);
            car.ResetToStart();
            Rigidbody body = car.GetComponent<Rigidbody>();
            body.isKinematic = true;
            body.useGravity = false;
            car.StartMove();
        }
    }
}
