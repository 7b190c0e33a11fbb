/*
 * Handles the player vehicle's contacts and its parking at bus stations. During gameplay, hard
 * collisions are reported to GameHud, and tagged traffic props are knocked off their spline and
 * revived four seconds later. Every collision also starts a coroutine that switches this component
 * off for 3.5 seconds. Bus-station triggers set isBusStation. LateUpdate combines that flag with
 * isStationAwarded to check distance, heading and speed against the current spot, latches
 * isParking, and tells GameHud whether the car is close to parking.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CarCollider : MonoBehaviour {

	/// <summary>
	/// The minim velocity value.
	/// </summary>
	private const 	float MIN_VELOCITY_VALUE = 2;
	/// <summary>
	/// The max distance check.
	/// </summary>
	private const	float MAX_DISTANCE_CHECK = 6f;

	/// <summary>
	/// The max distance to park.
	/// </summary>
	private const   float MAX_DISTANCE_TO_PARK = 1.4f;
	/// <summary>
	/// The max rotation to park.
	/// </summary>
	private const   float MAX_ROTATION_TO_PARK = 5f;
	/// <summary>
	/// The max velocity to park.
	/// </summary>
	private const   float MAX_VELOCITY_TO_PARK = 4f;
	/// <summary>
	/// The time to park.
	/// </summary>
	private const   float TIME_TO_PARK = 5f;

	/// <summary>
	/// The CarCollider found on this object in Start; Wait toggles its enabled flag, which
	/// OnCollisionEnter checks.
	/// </summary>
	CarCollider carCollider;

	internal bool isParking = false;
	internal bool isBusStation = false;
	internal bool isStationAwarded = false;

	void Start(){
		carCollider = GetComponent<CarCollider> ();
	}

	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	void OnCollisionEnter(Collision collision){
		// Unity still sends collision messages to a disabled script, so this enabled check is what
		// makes Wait's pause take effect.
		if (this.enabled && GameHud.Instance.currentState == GameHud.ParkingState.Game) {

			if (collision.contacts.Length > 0) {
				ContactPoint contact = collision.contacts [0];
				// Only the first contact is inspected; wheel contacts, triggers and frail packages
				// never count as crashes.
				if (!(contact.thisCollider is WheelCollider) && !contact.otherCollider.isTrigger && contact.otherCollider.gameObject.GetComponent<FrailPackage>() == null) {
					// A relative speed above 2 counts as a hit; a touch at 1.5 is ignored.
					if (collision.relativeVelocity.magnitude > MIN_VELOCITY_VALUE) { 
						GameHud.Instance.OnPlayerCollision ();
					}
					if (collision.gameObject.CompareTag ("carProp")) {
						float timer = 0;

						// Stops the prop's spline motion and hands the prop to physics, so the
						// impact can push it.
						collision.gameObject.GetComponent<SWS.splineMove> ().Stop ();
						collision.gameObject.GetComponent<Rigidbody> ().isKinematic = false;
						collision.gameObject.GetComponent<Rigidbody> ().useGravity = true;

						// Tweens an otherwise unused timer from 0 to 4 over 4 seconds as a delay.
						// It then hides the prop, rewinds and restarts its spline, and makes it
						// kinematic again.
						DOTween.To (() => timer, x => timer = x, 4, 4).OnComplete (() => {
							collision.gameObject.SetActive (false);
							collision.gameObject.GetComponent<SWS.splineMove> ().ResetToStart ();
							collision.gameObject.GetComponent<SWS.splineMove> ().StartMove ();
							collision.gameObject.GetComponent<Rigidbody> ().isKinematic = true;
						});
					}

				}
			}
		}
		StartCoroutine (Wait ());
	}

	/// <summary>
	/// Keeps collision handling off for 3.5 seconds, so continued contact after one crash is not
	/// reported again each time.
	/// </summary>
	IEnumerator Wait(){
		carCollider.enabled = false;
		yield return new WaitForSeconds (3.5f);
		carCollider.enabled = true;
	}

	void LateUpdate(){
		if (isBusStation && !isStationAwarded) {
			float distToPark = Vector3.Distance (transform.position, GameHud.Instance.currentLevel.currentSpot.transform.position);
			// Unsigned yaw gap to the spot; DeltaAngle folds it into the range 0 to 180.
			float rotDifference = Mathf.Abs (Mathf.DeltaAngle (transform.eulerAngles.y, GameHud.Instance.currentLevel.currentSpot.transform.eulerAngles.y));
			// Only the part beyond 5 degrees counts, capped at 5: a 7-degree gap gives 2 and
			// passes, while a 12-degree gap gives 5 and fails the < 5 test.
			float angularDif = Mathf.Clamp((rotDifference - MAX_ROTATION_TO_PARK), 0, MAX_ROTATION_TO_PARK);
			// Speed times 3.6 must be at most 20: a speed of 5 passes (18), while 6 fails (21.6).
			bool velocityValid = System.Math.Abs (GetComponent<EVP.VehicleController> ().speed * 3.6f) <= 20f;

			// Parks within MAX_DISTANCE_TO_PARK of the spot and under 10 degrees off its heading.
			// isParking latches true and is only cleared after the station is awarded and left.
			if (distToPark < MAX_DISTANCE_TO_PARK && angularDif < MAX_ROTATION_TO_PARK && !isParking && velocityValid) {
				isParking = true;
				GameHud.Instance.currentLevel.isParking = true;
			}
			GameHud.Instance.closeToPark (isParking);
		
		} else if(!isBusStation && isStationAwarded) {
			// Once the station is awarded and the car has left its trigger, the latch is cleared,
			// yet GameHud still receives true.
			isParking = false;
			GameHud.Instance.closeToPark (true);
		} 
		else {
			GameHud.Instance.closeToPark (false);
		}
	}

	void OnTriggerEnter(Collider other){
		if (other.CompareTag ("busStation")) {
			LevelClass arcadeLevel = CustomUnitySingleton<LevelContainer>.Instance.arcadeLevel.GetComponent<LevelClass> ();
        	switch (DataManager.Instance.currentGameType) {
	    		case GameType.Arcade:
        			// In arcade mode, any station whose spotIndex differs from awardedSpot arms
        			// parking and becomes the level's current spot.
        			if (arcadeLevel.awardedSpot != other.GetComponent<StationSpot> ().spotIndex) {
						isBusStation = true;
						arcadeLevel.currentSpotIndex = other.GetComponent<StationSpot> ().spotIndex;
	    			}
	    			break;
        		case GameType.Career:
        			// In career mode, the station arms parking only until it has been awarded.
        			if (!isStationAwarded) {
						isBusStation = true;
					}
					else{
						isBusStation = false;
					}
	    			break;
			}
		}
	}

	void OnTriggerExit(Collider other){
		if (other.CompareTag ("busStation")) {
			print ("Exit Bus Station");
			// Leaving any bus-station trigger disarms the parking checks, but isParking stays
			// latched.
			isBusStation  = false;
		}
	}

}
