using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands the wheel colliders found by Refresh to the car's VehicleController.
/// </summary>
public class RiggCar : FindComponent
{
    void Awake()
    {
        if (collidersList == null) collidersList = new List<WheelCollider>();
    }

    public void SetVehicleController()
    {
        GetComponent<EVP.VehicleController>().SetWheels(collidersList.ToArray());
    }
}
