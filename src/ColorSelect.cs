/*
 * Holds a color number and exposes the garage's current car index.
 */
using UnityEngine;
using UnityEngine.UI;

public class ColorSelect : MonoBehaviour
{
	internal int color;

	public void clickColor(){
	}

	public int carIndex{
		get{
				return	Garage.Instance.carIndex;
		}
	}
}
