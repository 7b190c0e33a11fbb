/*
 * Runs a play session of driving a bus between stations. Update polls a restart flag, the
 * Game/Pause state, the career or arcade timer, brake force and speed every frame, while button
 * handlers move the session between the Init, Game, Pause and End states. OnEnable resets the
 * session flags, then either shows the tutorial or calls StartLevel, which picks the level for the
 * current game type and the player car. OpenDoors and CloseDoors act on every door, and only the
 * last door's callback runs the passenger animations and restores controls. The m_boarded, boarded
 * and boarding flags link those callbacks, so the doors must close before the next opening counts
 * passengers again.
 */
using UnityEngine;
using CnControls;
using System;
using EVP;
using UnityEngine.UI;
using DG.Tweening;

public class GameHud : CustomUnitySingleton<GameHud> {
	public enum ParkingState {
		Pause, Init, Game, End
	}
	public GameObject garageObject;

	public GameObject gameContainer;

	/// <summary>
	/// Starts true and is cleared when OpenDoors counts passengers; the last door's CloseDoors
	/// callback sets it back, so each stop is counted once per open-close pair.
	/// </summary>
	internal bool m_boarded = true;

	[Header ("Player Components")]
	public Text speed;

	internal GameObject player;

	/// <summary>
	/// Only Game lets the timers in CheckGameType run; CheckGameState swaps only Game and Pause and
	/// leaves Init and End alone.
	/// </summary>
	internal ParkingState currentState;

	internal DataManager dataManager {
		get {
			return DataManager.Instance;
		}
	}

	/// <summary>
	/// Each access calls GetComponent again, so these three properties read components on this same
	/// object.
	/// </summary>
	internal CameraCycles cameraCycles {
		get {
			return GetComponent<CameraCycles> ();
		}
	}

	internal PassengerManagement passengerManagement {
		get {
			return GetComponent<PassengerManagement> ();
		}
	}

	internal NotificationHandler notificationHandler {
		get {
			return GetComponent<NotificationHandler> ();
		}
	}

	[Header ("Panels")]
	public GameObject completePanel;
	public GameObject arcadePanel;
	public GameObject pausePanel;
	public GameObject failPanel;
	public GameObject hudPanel;
	public Button boardButton;

	public GameObject tutorialPanel;
	private bool tutorialDone;

	internal LevelClass currentLevel;

	internal bool hasGameContinued;

	internal bool hasGameRestarted;

	public Tween counterTween;

	/// <summary>
	/// boarded is true from a door opening until the closing callback; boarding is true while the
	/// doors open and passengers animate, and stops closeToPark from showing the button.
	/// </summary>
	internal bool boarded, boarding;

	[Header ("Rewards")]
	public int greenLCR, greenLAR, arcadeSR, careerSR, redLCP;

	public GameStatus gameStatus;
	public GameObject needleIndicator;

	public Text timeLabel;

	internal float levelTime;

	internal bool isNotificationShown;

	public ProcessAllTraffic processTraffic;

	/// <summary>
	/// Makes the time-out notification or winArcade happen once; only OnEnable clears it.
	/// </summary>
	private bool hasRunOutOfTime;

	/// <summary>
	/// brakeTimer counts down while braking at full force and back up to BRAKETIMER otherwise; see
	/// MoveNeedle and ResetNeedle.
	/// </summary>
	internal float notificationDuration = NotificationHandler.NOTIFICATIONDURATION, brakeTimer = NotificationHandler.BRAKETIMER;

	internal bool isFirstStation = true;

	private void OnEnable () {
		CustomUnitySingleton<UserInterface>.Instance.setPanelEnabled ();
		CustomUnitySingleton<UserInterface>.Instance.setBasePanel (hudPanel);
		garageObject.SetActive (false);
		gameContainer.SetActive (true);
		tutorialDone = dataManager.persistentObject.showCompleteTutorial;

		if (dataManager.currentGameType == GameType.Career) {
			CustomUnitySingleton<WeatherManager>.Instance.CarrerWeather ();
		}

		// Every child is hidden first, so hudPanel ends up visible even if it is one of them.
		for (int i = 0; i < transform.childCount; i++)
			transform.GetChild (i).gameObject.SetActive (false);

		hudPanel.SetActive (true);

		hasGameContinued = false;
		hasGameRestarted = false;
		hasRunOutOfTime = false;

		currentState = ParkingState.Init;

		// ShowTutorial either opens the tutorial, whose endTutorial later calls StartLevel, or
		// calls StartLevel right away; traffic is reactivated in both cases.
		ShowTutorial ();
		processTraffic.ReactivateAllCars ();
	}

	internal void ShowTutorial () {
		if (!tutorialDone) {
			CustomUnitySingleton<UserInterface>.Instance.goToPanel (tutorialPanel);
		}
		else {
			StartLevel ();
		}
	}

	public void endTutorial () {
		CustomUnitySingleton<UserInterface>.Instance.backToPanel ();
		// Saving the flag makes the next OnEnable read tutorialDone as true and skip the tutorial.
		dataManager.persistentObject.showCompleteTutorial = true;
		StartLevel ();
	}

	public void ShowInterstitial () {
		if (!dataManager.persistentObject.isFirstSession) {
			CustomUnitySingletonPersistent<ZenmerexGamesManager>.Instance.showownad ();
		}
		else {
			PersistentLocalSingleton<GlobalAdManager>.Instance.showInterstitial (0, "game_to_garage");
		}
	}

	public void CheckIfRestarted () {
		// hasGameRestarted is set in restartClick's screen-change callback, so the restart runs on
		// the first Update after that callback; clearing it last keeps it to one run.
		if (hasGameRestarted) {
			ShowInterstitial ();
			ResetPlayer ();
			StartLevel ();
			hasGameRestarted = false;
		}
	}

	public void CheckGameState () {
		// When the HUD panel is not active the Game state becomes Pause, and it returns to Game
		// once the HUD panel is active again.
		if (currentState == ParkingState.Game && !CustomUnitySingleton<UserInterface>.Instance.isPanelActive (hudPanel)) {
			currentState = ParkingState.Pause;
		}

		if (currentState == ParkingState.Pause && 
							CustomUnitySingleton<UserInterface>.Instance.isPanelActive (hudPanel)) {
			currentState = ParkingState.Game;
		}
	}

	public void CheckGameType () {
		if (dataManager.currentGameType == GameType.Career) {
			if (currentState == ParkingState.Game) {
				// The career clock runs only while currentLevel.isParking is false. With a spot
				// time of 60 and levelTime 45 the label shows 15 s left.
				if (!currentLevel.isParking) {
					if (levelTime < currentLevel.currentSpot.time) {
						levelTime += Time.deltaTime;
						timeLabel.text = UtilParking.FormatSeconds (currentLevel.currentSpot.time - levelTime);
					}
					else {
						timeLabel.text = "00:00";
						// Fires the notification once; since the flag is cleared only in OnEnable,
						// later spots that time out show 00:00 without another notification.
						if (!hasRunOutOfTime) {
							if (currentState != ParkingState.End) {
								notificationHandler.ShowNotification (() => {
									notificationHandler.SetNotification (false, 50, "Ran out of Time", null);
								});
							}
							hasRunOutOfTime = true;
						}
                    }
                }
			}
		}
		else if (dataManager.currentGameType == GameType.Arcade && currentState == ParkingState.Game) {
			// Arcade has a fixed 180 s, counted only in the Game state: levelTime 30 shows 150 s
			// left. winArcade runs once.
			if (levelTime < 180f) {
				levelTime += Time.deltaTime;
				timeLabel.text = UtilParking.FormatSeconds (180f - levelTime);
			}
			else if (!hasRunOutOfTime) {
				winArcade ();
				hasRunOutOfTime = true;
			}
		}
	}

	public void GetKeyDown () {
	}

	public void ShowSpeed () {
		if (player != null && speed != null) {
			// Mathf.Abs makes reversing show a positive value, and times 3.6 turns metres per
			// second into km/h: 10 gives "36.0 KM/h", right-aligned to width 5.
			speed.text = string.Format ("{0,5:0.0 KM/h}", Mathf.Abs (player.GetComponent<VehicleController> ().speed) * 3.6);
		}
	}

	private void Update () {
		// The restart check runs first, so a pending restart resets the level before the state,
		// timer and brake checks of the same frame.
		CheckIfRestarted ();
		CarStats ();
		CheckGameState ();
		CheckGameType ();
		GetKeyDown ();
		CheckBrakes ();
		ShowSpeed ();
	}

	public void closeToPark (bool isParking) {
		if (!boarding) {
			// While boarding, the button stays hidden as OpenDoors left it.
			Utils.SetActive (boardButton, isParking);
		}
	}
	public void closeDoors (bool isActive) {
		Utils.SetActive (boardButton, isActive);
	}

	public void OpenDoors (Action endAction = null){
		boarding = true;
		currentLevel.DeactivateFocus ();
		Utils.SetActive (boardButton, false);
		// Only the last door gets a callback, so the passenger animations start once, when that
		// door finishes opening.
		for (int i = 0; i < player.GetComponent<BusControls> ().doors.Length; i++) {
			if (i < (player.GetComponent<BusControls> ().doors.Length - 1))
				player.GetComponent<BusControls> ().doors [i].OpenDoors (null);
			else
				player.GetComponent<BusControls> ().doors [i].OpenDoors (() => {
					// The true animation marks the station allAboard, which BoardPassengers waits
					// for before closing; the false one runs only from the second station on and
					// then resets the bus's passenger positions.
					passengerManagement.PassengerAnimation(true, () => {
						currentLevel.busStations[currentLevel.currentSpotIndex].allAboard = true;
						currentLevel.busStations[currentLevel.currentSpotIndex].ResetPassengersPosition ();
						boarding = false;
					});
					if (currentLevel.currentSpotIndex > 0) {
						passengerManagement.PassengerAnimation (false, () => {
							player.GetComponent<BusControls>().ResetPassengersPosition();
							boarding = false;
						});
					}
					if (!boarded) {
						boarded = true;
					}
					if (endAction != null) {
						endAction ();
					}
				});
		}

		// Runs at once, before any door callback, and only once per stop: leaving passengers are
		// subtracted except at index 0, boarding ones added except at the last station. With three
		// stations, index 0 only adds, index 1 does both, index 2 only subtracts.
		if (m_boarded) {
			CustomUnitySingleton<GameController>.Instance.ToggleControls ();
			if (currentLevel.currentSpotIndex > 0) {
				player.GetComponent<BusControls> ().boardedPassengers -= currentLevel.currentSpot.passengers.leavingPassengers;
			}

			if (currentLevel.currentSpotIndex != currentLevel.busStations.Length - 1)
				player.GetComponent<BusControls> ().boardedPassengers += currentLevel.currentSpot.passengers.boardingPassengers;
			
			m_boarded = false;
		}
	}

	public void CloseDoors (Action reset = null){
		// Lifts the pause set by BoardPassengers.
		player.GetComponent<RigidbodyPause> ().pause = false;
		notificationHandler.StationNotification ();
		Utils.SetActive (boardButton, false);
		for (int i = 0; i < player.GetComponent<BusControls> ().doors.Length; i++) {
			if (i < (player.GetComponent<BusControls> ().doors.Length - 1))
				player.GetComponent<BusControls> ().doors [i].CloseDoors (null);
			else
				player.GetComponent<BusControls> ().doors [i].CloseDoors (() => {
					// boarded means the doors were opened, so the camera goes back to following
					// and levelTime restarts at 0, giving the next spot its full time.
					if (boarded) {
						cameraCycles.cameraController.mode = VehicleCameraController.Mode.SmoothFollow;
						levelTime = 0f;
						boarded = false;
					}
						// A given reset callback replaces the ToggleControls call; either way
						// m_boarded becomes true so the next stop counts passengers.
						if (!m_boarded) {
							if (reset != null) {
								reset();
							}
							else {
								CustomUnitySingleton<GameController>.Instance.ToggleControls ();
							}
							m_boarded = true;
						}
				});
		}
		// A reset caller skips the notifications; otherwise one is shown from index 2 on.
		if (reset != null) {
			return;
		}
		if (currentLevel.currentSpotIndex > 1) {
			notificationHandler.ShowNotification (null);
		}
	}

	public void ResetPlayer () {
		if (player != null) {
			cameraCycles.cameraController.mode = VehicleCameraController.Mode.SmoothFollow;

			// The reset callback only sets m_boarded, so closing the doors does not toggle
			// controls; the ToggleControls call below does, and its callback clears showControls
			// and toggles once more.
			CloseDoors (() => {
				m_boarded = true;
			});
			CustomUnitySingleton<GameController>.Instance.ToggleControls (() => {
				CustomUnitySingleton<GameController>.Instance.showControls = false;
				CustomUnitySingleton<GameController>.Instance.ToggleControls ();
			});
		}
	}

	/// <summary>
	/// The first press opens the doors. Later presses close them only once the boarding animation
	/// has set allAboard; until then they do nothing.
	/// </summary>
	public void BoardPassengers () {
		// These two steps run on every press, including presses that do nothing else because
		// allAboard is still false.
		player.GetComponent<RigidbodyPause> ().pause = true;
		cameraCycles.cameraController.mode = VehicleCameraController.Mode.Boarding;
		CarCollider playerCollider = player.GetComponent<CarCollider> ();
		if (!boarded) {
			OpenDoors (() => {
				playerCollider.isStationAwarded = true;
				playerCollider.isBusStation = false;
				currentLevel.awardedSpot = currentLevel.currentSpotIndex;
			});
			// gameStatus is hidden while stopped and shown again when the doors close below.
			gameStatus.gameObject.SetActive (false);
			boardButton.GetComponent<BoardButton> ().toggle = false;
		}
		else {
			if (currentLevel.busStations [currentLevel.currentSpotIndex].allAboard) {
				CloseDoors (null);
				gameStatus.gameObject.SetActive (true);
				boardButton.GetComponent<BoardButton> ().toggle = true;
				player.GetComponent<CarCollider> ().isStationAwarded = false;
			}
		}
	}

	public void CheckBrakes () {
		if (player != null && dataManager.currentGameType == GameType.Career) {
			// Exact equality with the negative maxBrakeForce on wheel 3 counts as full braking;
			// any other rear force resets the needle.
			if (player.GetComponent<VehicleController> ().wheelData [3].tireForce.y == -player.GetComponent<VehicleController> ().maxBrakeForce) {
				MoveNeedle ();
			}
			else {
				ResetNeedle ();
			}
		}
	}

	public void MoveNeedle () {
		// The tweens restart every frame until brakeTimer reaches 0; from then, each frame at full
		// brake calls ShowNotification for braking too hard.
		if (brakeTimer > 0f) {
			brakeTimer -= Time.deltaTime;
			needleIndicator.transform.DOScaleX (1f, 1.5f);
			needleIndicator.GetComponent<Image> ().DOColor (Color.red, 1.5f);
		}
		else {
			notificationHandler.ShowNotification (() => {
				notificationHandler.SetNotification (false, 50, " Brake too hard", null);
			});
		}
	}

	public void ResetNeedle () {
		// The timer refills at the rate it drained, so after 1 s of full braking it takes 1 s of
		// release before the needle tweens back to green.
		if (brakeTimer < NotificationHandler.BRAKETIMER) {
			brakeTimer += Time.deltaTime;
		}
		else {
			brakeTimer = NotificationHandler.BRAKETIMER;
			needleIndicator.transform.DOScaleX (.05f, 1.5f);
			needleIndicator.GetComponent<Image> ().DOColor (Color.green, 1.5f);
		}
	}

	public void CheckLights (TrafficSystemTrafficLight trafficLight) {
		notificationHandler.ShowNotification (() => {
			notificationHandler.LightsNotification (trafficLight);
		});
	}

	internal void ToggleLights () {
		if (player != null) {
			player.GetComponent<BusControls> ().ToggleLights ();
		}
	}

	/// <summary>
	/// Always 3, so winGame reports 3 stars and SetReward adds reward[3], 5000 diamonds.
	/// </summary>
	public int finalStars {
		get {
			return 3;
		}
	}

	public void clickAbandonLevel () {
		// End halts both timers in CheckGameType, and CheckGameState leaves it unchanged.
		currentState = ParkingState.End;
		hudPanel.SetActive (false);
		PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelAbandon", -1);
		ShowInterstitial ();
		Utils.playTween (failPanel);
	}

	public void CarStats () {
		if (player != null) {
		}
	}

	public void winGame () {
		currentState = ParkingState.End;
		hudPanel.SetActive (false);
		DataManager.Instance.levelComplete ();
		PersistentLocalSingleton<AnalyticsManager>.Instance.levelEvent ("LevelWin", finalStars);
		ShowInterstitial ();
		Utils.playTween (completePanel);
	}

	public void winArcade () {
		// Unlike winGame, this calls neither levelComplete nor the analytics event.
		currentState = ParkingState.End;
		hudPanel.SetActive (false);
		ShowInterstitial ();
		Utils.playTween (arcadePanel);
	}

	public void restartClick () {
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Game, null, () => {
			// Only sets the flag; CheckIfRestarted in Update does the restart.
			hasGameRestarted = true;
		});
	}

	public void clickContinueFromLose () {
		// The session stays in End while the video plays; the callback returns it to Game with the
		// HUD visible, leaving levelTime and hasRunOutOfTime as they were.
		currentState = ParkingState.End;
		hudPanel.SetActive (false);
		PersistentLocalSingleton<GlobalAdManager>.Instance.showVideoAds (() => {
			currentState = ParkingState.Game;
			Utils.setVisible (failPanel, false);
			hudPanel.SetActive (true);
			gameStatus.ResetConsole ();
		}, "video");
	}

	public void clickContinueFromWin () {
		currentState = ParkingState.End;
		hudPanel.SetActive (false);
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Garage, null, () => {
			dataManager.setNextLevel ();
			gameContainer.SetActive (false);
		});
	}

	public void levelClick () {
		currentState = ParkingState.Init;
		// Unlike menuClick, this also clears the minimap, map and active levels in the
		// screen-change callback.
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Titlescreen, null, () => {
			gameContainer.SetActive (false);
			CustomUnitySingleton<NewMinimap>.Instance.DestroyAll ();
			CustomUnitySingleton<EnvironmentManager>.Instance.ResetMap ();
			CustomUnitySingleton<LevelContainer>.Instance.DeactivateAllLevels ();
		});
	}

	public void menuClick () {
		currentState = ParkingState.Init;
		CustomUnitySingleton<UserInterface>.Instance.changeScreen (ScreenName.Titlescreen, null, () => {

		});
	}

	public void garageClick () {
		currentState = ParkingState.Init;
		// Only records the state and defaultScreen 1; no screen change is made here.
		dataManager.defaultScreen = 1;
	}

	public void OnPlayerCollision () {
		if (dataManager.currentGameType == GameType.Career) {
			notificationHandler.ShowNotification (() => {
				notificationHandler.SetNotification (false, 50, " Crashed", null);
			});
		}
	}

	private void StartLevel () {
		Time.timeScale = 1f;
		levelTime = 0f;
		print (Time.timeScale + " Time.timeScale");
		// For a game type other than Career or Arcade, currentLevel keeps its earlier value.
		if (DataManager.Instance.currentGameType == GameType.Career) {
			currentLevel = CustomUnitySingleton<LevelContainer>.Instance.currentLevel;
		}
		else if (DataManager.Instance.currentGameType == GameType.Arcade) {
			currentLevel = CustomUnitySingleton<LevelContainer>.Instance.arcadeLevel;
		}
		currentState = ParkingState.Game;
		// The player is the car at index persistentObject.currentCar in PlayerCar's cars.
		player = CustomUnitySingleton<PlayerCar>.Instance.cars [dataManager.persistentObject.currentCar];
		cameraCycles.SetCamera ();
		Utils.SetActive (boardButton, false);
		currentLevel.initialize ();
		CustomUnitySingleton<NewMinimap>.Instance.DestroyAll ();
		CustomUnitySingleton<NewMinimap>.Instance.InitMinimap ();
		CustomUnitySingleton<EnvironmentManager>.Instance.ResetMap ();
		if (gameStatus != null) {
			gameStatus.ResetConsole ();
		}
		cameraCycles.ResetCamera ();
	}

	public void CarRespawn () {
		player.GetComponent<VehicleController> ().ResetVehicle ();
	}

	public void resetProgress () {
		DataManager.Instance.resetProgress ();
	}

	public void SetReward(){
		dataManager.persistentObject.diamonds += reward[finalStars];
	}

	internal int[] reward = new int[] { 0, 2000, 3000, 5000 };

	public void ChangeMusic () {
		if (CustomUnitySingletonPersistent<SoundManager>.hasInstance) {
			CustomUnitySingletonPersistent<SoundManager>.Instance.ChangeMusicClip ();
		}
		// Only ChangeMusicClip is guarded by hasInstance. The second sprite shows when the last
		// startMusicName entry is current: with four names, index 3.
		if (CustomUnitySingletonPersistent<SoundManager>.Instance.currentMusic != CustomUnitySingletonPersistent<SoundManager>.Instance.startMusicName.Length - 1) {
			gameStatus.radioButton.GetComponent<Image> ().sprite = gameStatus.textObjects.radioSprites[0];
		}
		else {
			gameStatus.radioButton.GetComponent<Image> ().sprite = gameStatus.textObjects.radioSprites[1];
		}
	}
}
