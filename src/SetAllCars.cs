/*
 * Editor tool driven by context-menu commands that loads a car resources asset, clones a template
 * car into numbered copies under this object, gathers their VehicleController and RiggCar
 * components, and tunes each vehicle's stats along a min-to-max range. GetResources must run
 * first, because creating and tuning cars both read CarResources. CreateCars chains three steps
 * through callbacks: make the template, copy it, then rescan the hierarchy. The vehicle,
 * controller and rigging lists are shared state that FindCars rebuilds and DeleteAllCars empties.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;
using UnityEngine;
using UnityEngine.SceneManagement;
using EVP;

public class SetAllCars : MonoBehaviour
{
    #region Initialize
    public enum TabsEnum { GetResources = 0, InstantiateCars = 1, SetCars = 2 }
    /// <summary>
    /// Selects which value set AdjustCarStats reads; Bus has no case there, so choosing it leaves
    /// every vehicle's stats unchanged.
    /// </summary>
    public enum CarType { Truck = 1, Speed = 2, Bus = 3}
    private GameObject templateCar;
    public CarType carType = CarType.Speed;
    private bool areCarsSet;
    private List<VehicleController> vehicleControllerList = new List<VehicleController>();
    private List<GameObject> vehicleList = new List<GameObject>();
    public List<RiggCar> carRigging = new List<RiggCar>();
    #endregion

    #region FindCarResources
    internal LoadCarResourcesAsset CarResources { get; set; }
    [ContextMenu("GetResources")]
    public void FindScriptableObject()
    {
        // If no asset of that name and type is found, CarResources becomes null and AdjustCarStats
        // then only logs an error.
        CarResources = (LoadCarResourcesAsset)Resources.Load("CarResources", typeof(LoadCarResourcesAsset));
        
    }
    #endregion

    #region InstantiateCars
    [ContextMenu("InstantiateCars")]
    private void CreateCars()
    {
        // The callbacks are invoked synchronously, so each step finishes before the next begins.
        InstantiateTemplateCar(() => 
        {
            InstantiateCars(() => 
            {
                FindCars();
            });
        });
    }

    private void InstantiateTemplateCar(Action onComplete = null)
    {
        // Only one template is kept and later runs reuse it; it takes index 0 so the copies can be
        // numbered from 1.
        if (templateCar == null)
        {
            GameObject carInstance = Instantiate(CarResources.templateCar);
            carInstance.transform.parent = gameObject.transform;
            carInstance.transform.name = CarResources.carName + "_" + 0;
            templateCar = carInstance;
        }
        
        if (onComplete != null)
        {
            onComplete();
        }
    }

    private void InstantiateCars(Action onComplete = null)
    {
        // Copies are made only while vehicleList is empty, so running this again after FindCars
        // has filled the list adds no new cars.
        if (vehicleList.Count == 0)
        {
            // The template counts as one car: with numberOfCars 5 this makes copies _1 to _4
            // beside template _0.
            for (int i = 0; i < CarResources.numberOfCars-1; i++)
            {          
                GameObject carInstance = GameObject.Instantiate(templateCar);
                carInstance.transform.SetParent(templateCar.transform.parent);
                carInstance.transform.name = CarResources.carName + "_" + (i+1);
            }
        }
        
        if (onComplete != null)
        {
            onComplete(); 
        }
    }
    #endregion

    #region FindCars
    private void FindCars()
    {
        // The lists are cleared first so that rescanning does not add the same components twice.
        vehicleList.Clear();
        vehicleControllerList.Clear();
        carRigging.Clear();
        FindCarsRecursively(this, gameObject);
    }

    /// <summary>
    /// Walks depth-first from the given object, checking the object itself before its children; an
    /// object can land in both lists if it has both components.
    /// </summary>
    private void FindCarsRecursively(SetAllCars setCars, GameObject obj, Action onEnd = null)
    {
        if (obj)
        {
            if (obj.GetComponent<VehicleController>())
            {
                vehicleList.Add(obj);
                vehicleControllerList.Add(obj.GetComponent<VehicleController>());               
            }

            if (obj.GetComponent<RiggCar>())
            {
                carRigging.Add(obj.GetComponent<RiggCar>());
            }
        }
          
  
        for (int i = 0; i < obj.transform.childCount; i++)
        {
            Transform child = obj.transform.GetChild(i);
            if (child.gameObject)
                FindCarsRecursively(setCars, child.gameObject);
        }
    }
    #endregion

    #region DeleteCars

    [ContextMenu("DeleteAllCars")]
    public void DeleteAllCars()
    {
        DeleteCars(gameObject);
        vehicleList.Clear();
        vehicleControllerList.Clear();
        carRigging.Clear();
    }
    private void DeleteCars(GameObject obj)
    {
        // Destroys only the objects recorded by the last FindCars scan, so cars created since then
        // stay in the scene.
        foreach (GameObject car in vehicleList)
        {
            DestroyImmediate(car);      
        }
    }
    #endregion

    #region SetCars
    [ContextMenu("SetCars")]
    private void SetCars()
    {
        AdjustCarStats();
        areCarsSet = true;
    }

    [ContextMenu("RiggAllCars")]
    private void RiggAllCars()
    {
        // Uses the components gathered by FindCars; for each car, Refresh runs before
        // SetVehicleController.
        foreach (RiggCar car in carRigging)
        {
            car.Refresh();
            car.SetVehicleController();
        }
    }
    #endregion

    #region AdjustCars
    private void AdjustCarStats()
    {

        if (CarResources == null)
        {
            Debug.LogError("CarResources is null");
            return;
        }

        for (int i = 0; i < vehicleList.Count; i++)
        {
            VehicleController vehicleController = vehicleList[i].GetComponent<VehicleController>();
            // Spreads vehicles evenly over [0, 1), so the last car never reaches the max: with 4
            // cars the values are 0, 0.25, 0.5 and 0.75, and a min of 10 with a max of 50 at 0.25
            // gives 20.
            float percentage = (float)i/vehicleList.Count;
            switch (carType)
            {
                case CarType.Speed:                   
                    vehicleController.maxSpeedForward = Mathf.LerpUnclamped(CarResources.speedValues.minSpeed, CarResources.speedValues.maxSpeed, percentage);
                    vehicleController.maxSteerAngle = Mathf.LerpUnclamped(CarResources.speedValues.minSteerAngle, CarResources.speedValues.maxSteerAngle, percentage);
                    // Drive force and brake force both receive the same interpolated value.
                    vehicleController.maxDriveForce = vehicleController.maxBrakeForce = Mathf.LerpUnclamped(CarResources.speedValues.minDriveForce, CarResources.speedValues.maxDriveForce, percentage);
                    vehicleController.maxSpeedReverse = Mathf.LerpUnclamped(CarResources.speedValues.minSpeedReverse, CarResources.speedValues.maxSpeedReverse, percentage);
                    vehicleController.tireFriction = Mathf.LerpUnclamped(CarResources.speedValues.minTireFriction, CarResources.speedValues.maxTireFriction, percentage);
                    vehicleController.defaultGroundGrip = Mathf.LerpUnclamped(CarResources.speedValues.minGrip, CarResources.speedValues.maxGrip, percentage);

                    break;
                case CarType.Truck:
                    vehicleController.maxSpeedForward = Mathf.LerpUnclamped(CarResources.truckValues.minSpeed, CarResources.truckValues.maxSpeed, percentage);
                    vehicleController.maxSteerAngle = Mathf.LerpUnclamped(CarResources.truckValues.minSteerAngle, CarResources.truckValues.maxSteerAngle, percentage);
                    vehicleController.maxDriveForce = vehicleController.maxBrakeForce = Mathf.LerpUnclamped(CarResources.truckValues.minDriveForce, CarResources.truckValues.maxDriveForce, percentage);
                    vehicleController.maxSpeedReverse = Mathf.LerpUnclamped(CarResources.truckValues.minSpeedReverse, CarResources.truckValues.maxSpeedReverse, percentage);
                    vehicleController.tireFriction = Mathf.LerpUnclamped(CarResources.truckValues.minTireFriction, CarResources.truckValues.maxTireFriction, percentage);
                    vehicleController.defaultGroundGrip = Mathf.LerpUnclamped(CarResources.truckValues.minGrip, CarResources.truckValues.maxGrip, percentage);
                    break;
            }
           
            
        }
    }
    #endregion

}
