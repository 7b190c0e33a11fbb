using UnityEngine;

/// <summary>
/// Hands the wheel colliders found by Refresh to the car's VehicleController.
/// </summary>
public class RiggCar : FindComponent
{
    public void SetVehicleController()
    {
        GetComponent<EVP.VehicleController>().SetWheels(collidersList.ToArray());
    }
}
