/*
 * Gathers driving input from on-screen buttons and keyboard axes, and every frame copies it into
 * the player vehicle's EVP.VehicleController, which it finds through GameHud. The steer, throttle,
 * brake, nos and handBrake properties are recomputed on each read from the button arrays and
 * Input. UpdateControls shows the left or right on-screen control set according to the saved
 * steerPosition and steerType. ToggleControls either hides both sets or restores that saved
 * layout.
 */
using UnityEngine;

public class GameController : CustomUnitySingleton<GameController>
{

	const float STEER_MIN = 0.2f;
	const float STEER_MAX = 1f;

	public GameObject[] leftControls;
	public GameObject[] rightControls;
	public IsPressedButton[] leftSteerButtons;
	public IsPressedButton[] rightSteerButtons;
	public IsPressedButton[] throttleButtons;
	public IsPressedButton[] brakeButtons;
	public IsPressedButton[] nosButtons;

	internal bool showControls=true;

	float GetAxisH;

	float steerInputAccelerometer;

	protected override void Start ()
	{
			UpdateControls ();
	}
	void Update(){
		// Hands this frame's controls to the bus being driven.
		if(GameHud.hasInstance && GameHud.Instance.player != null){
		EVP.VehicleController vehicle = GameHud.Instance.player.GetComponent<EVP.VehicleController> ();
		vehicle.steerInput = steer;
		vehicle.throttleInput = throttle;
		vehicle.brakeInput = brake;
		vehicle.handbrakeInput = handBrake;
		}
	}
	public void UpdateControls(){
		// Does nothing until the persistent data manager exists. The final state comes from the
		// last four assignments, so steerPosition 1 with steerType 0 leaves only rightControls[0]
		// active.
		if(CustomUnitySingletonPersistent<BaseDataManager>.hasInstance){
		leftControls [0].SetActive (DataManager.Instance.persistentObject.steerPosition == 0);
		rightControls [0].SetActive (DataManager.Instance.persistentObject.steerPosition == 1);
		leftControls [0].SetActive (DataManager.Instance.persistentObject.steerType == 0 && DataManager.Instance.persistentObject.steerPosition == 0);
		leftControls [1].SetActive (DataManager.Instance.persistentObject.steerType == 1 && DataManager.Instance.persistentObject.steerPosition == 0);
		rightControls [0].SetActive (DataManager.Instance.persistentObject.steerType == 0 && DataManager.Instance.persistentObject.steerPosition == 1);
		rightControls [1].SetActive (DataManager.Instance.persistentObject.steerType == 1 && DataManager.Instance.persistentObject.steerPosition == 1);
		
		}
	}
	public void ToggleControls(System.Action reset=null){
		// A supplied callback runs instead of flipping showControls, and the outcome depends on
		// what it leaves in showControls.
		if (reset != null) {
			reset ();
		} else {
			showControls = !showControls;
		}
		// Hiding switches off every object in both arrays, while showing defers to UpdateControls
		// so only the saved layout comes back.
		if (!showControls) {
			foreach (var item in leftControls) {
				item.SetActive (false);
		}
			foreach (var item in rightControls) {
				item.SetActive (false);
		}	
		}else{
			UpdateControls ();
		}
	}


	public float steer { 
			get { 
				// wheel
				float axis = 0;
				foreach (var item in leftSteerButtons) {
					// Each held left button subtracts 1 and each held right button adds 1. The
					// sum, the accelerometer value and the Horizontal axis are then clamped to
					// -1..1, so left and right held together cancel to 0. STEER_MAX of 1 leaves
					// the result unchanged.
					axis -= item.isPressed ? 1: 0;
				}
				foreach (var item in rightSteerButtons) {
					axis += item.isPressed ? 1: 0;
				}

				return Mathf.Clamp (steerInputAccelerometer + axis + Input.GetAxis ("Horizontal"), -1,1) * STEER_MAX;
			}

	}

	public float throttle { 
		get { 
			float axis = 0;
			foreach (var item in throttleButtons) {
				axis += item.isPressed ? 1: 0;
				}
			// Any held throttle button or a positive Vertical axis gives 1. The clamp keeps two
			// held buttons at 1, so the result is 0 or 1 and never partial.
			return Mathf.Clamp01 (axis + (Input.GetAxis("Vertical")>0?1:0));
		}
	}

	public float brake {
		get { 
			float axis = 0;
			foreach (var item in brakeButtons) {
				axis += item.isPressed ? 1: 0;
				}
			// Works the same way as throttle, but counts a negative Vertical axis.
			return Mathf.Clamp01 (axis+(Input.GetAxis("Vertical")<0?1:0));
		}
	}

	public bool nos { 
		get { 
			bool ax = false;
			foreach (var item in nosButtons) {
				// Any pressed entry in nosButtons makes the result true.
				ax = ax || item.isPressed;
				}
			return ax;
		}
	}


	public float handBrake { 
		get { 
			// Only the Space key drives the handbrake: it reads 1 while held, otherwise 0.
			return Input.GetKey (KeyCode.Space) ? 1 : 0;
		}
	}

}
