/*
 * Sets the player vehicle's ground drag on every physics step while a collider stays in this
 * trigger, depending on whether that collider is tagged offroad.
 */
using UnityEngine;

public class RoadCheck : MonoBehaviour
{
	void OnTriggerStay(Collider other){

		if (other.CompareTag ("OffroadCollider")) {
			// Both branches amount to 2 + pack, so pack 0 gives 2 and pack 3 gives 5.
			if (DataManager.Instance.currentPack>0)
				GameHud.Instance.player.GetComponent<EVP.VehicleController> ().defaultGroundDrag = 2 + DataManager.Instance.currentPack;
			else
				GameHud.Instance.player.GetComponent<EVP.VehicleController> ().defaultGroundDrag = 2f;
		} else
			if (GameHud.Instance.player != null)
				GameHud.Instance.player.GetComponent<EVP.VehicleController> ().defaultGroundDrag = 0f;
	}
}
