/*
 * Tracks the current level's money and keeps the HUD labels for money and bus passengers in step
 * each frame. UpdateMoney adds to the running total and can abandon a career level. ResetConsole
 * clears that state and resets the player's bus.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
public class TextObjects
{
	public enum PassengerMood {happy, neutral, mad};
	public Text currency;
	public Text statusReward;
	public Text passengersText;
	public Sprite[] radioSprites;
	public PassengerMood currentMood;
	public PassegersArray passengersImage;
	int _passengerNo;
	public int passengerNo { get { return _passengerNo; } set { _passengerNo = value; } }
}

public class GameStatus : MonoBehaviour 
{
	#region Variables
	internal int currentLevelMoney = 0;
	public Button radioButton;
	public TextObjects textObjects = new TextObjects();
	
	#endregion
	
	#region Getters
	private GameHud game { get { return GameHud.Instance; } }
	#endregion
	
	#region Mono
	public void Start()
	{
		// The reward text starts hidden.
		Utils.SetActive(textObjects.statusReward, false);
	}
	
	private void LateUpdate()
	{
		// The money label updates even when no GameHud exists; only the passenger label below
		// waits for one.
		textObjects.currency.text = currentLevelMoney + " $";
		if(GameHud.hasInstance)
		{
			// Boarded count and capacity are read from the player's BusControls every frame and
			// shown as "boarded/capacity".
			this.textObjects.passengerNo = GameHud.Instance.player.GetComponent<BusControls>().boardedPassengers;

			this.textObjects.passengersText.text = this.textObjects.passengerNo + "/" + GameHud.Instance.player.GetComponent<BusControls>().capacity; 

		}
	}
	#endregion
	
	#region Methods
	public void UpdateMoney(int amount)
	{
		currentLevelMoney += amount;
		// Example: at -350, a -50 change gives -400 and abandons a career level; in other game
		// types the total just goes further negative.
		if(currentLevelMoney <= -400 && DataManager.Instance.currentGameType == GameType.Career)
		{
			game.clickAbandonLevel();
		}
	}
	
	public void ResetConsole()
	{
		currentLevelMoney = 0;
		// Mood returns to happy and the passenger image to frame 0 before the bus itself is reset.
		textObjects.currentMood = TextObjects.PassengerMood.happy;
		textObjects.passengersImage.Show(0);

		game.player.GetComponent<BusControls>().ResetBus();
	}
	#endregion
}
