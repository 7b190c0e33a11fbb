/*
 * On each enable, writes the coins GameHud reports for the current level into the status text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ArcadeCompletePanel : MonoBehaviour {

    public Text status;

    private void OnEnable()
    {
        int coins = GameHud.Instance.gameStatus.currentLevelMoney;
        status.text = "You won " + coins + " coins"; 
    }

}
