/*
 * A ScriptableObject asset that holds a template car, a name, a car count and two sets of min/max
 * ranges for speed, steering angle, drive force, reverse speed, tire friction and grip.
 */
using UnityEngine;

/// <summary>
/// Settings SetAllCars reads to make and tune its cars.
/// </summary>
public class LoadCarResourcesAsset : ScriptableObject
{
    public GameObject templateCar;
    public string carName;
    public int numberOfCars;
    /// <summary>
    /// Both sets start as new instances, so they are never null on a fresh asset, and every bound
    /// starts at 0.
    /// </summary>
    public CarValues speedValues = new CarValues();
    public CarValues truckValues = new CarValues();

    [System.Serializable]
    public class CarValues
    {
        public float minSpeed, maxSpeed;
        public float minSteerAngle, maxSteerAngle;
        public float minDriveForce, maxDriveForce;
        public float minSpeedReverse, maxSpeedReverse;
        public float minTireFriction, maxTireFriction;
        public float minGrip, maxGrip;
    }
}
