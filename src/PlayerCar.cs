/*
 * On each enable, shows only the car model whose index matches the persisted currentCar and hides
 * all the others.
 */
using UnityEngine;

public class PlayerCar : CustomUnitySingleton<PlayerCar> { 

    public GameObject[] cars;

    void OnEnable ()
    {
        for (int i = 0; i < cars.Length; i++) {
            cars[i].gameObject.SetActive (i == DataManager.Instance.persistentObject.currentCar);
        }    
    }
}
