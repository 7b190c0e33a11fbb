/*
 * On enable, shows the level money plus 200 as the win, credits only the fixed 200 to diamonds,
 * and on every third level calls rateThisApp.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CompletePanel : BaseUIButtonScript {
	public Text reward;
	public Text levelReward;

	private void OnEnable(){

		Reward ();
		// Passes for levels 2, 5, 8 and so on, since (2+1) % 3 == 0; level 0 is excluded.
		if (DataManager.Instance.currentLevelNormal != 0 && (DataManager.Instance.currentLevelNormal + 1) % 3 == 0) {
			PersistentLocalSingleton<MobileManager>.Instance.rateThisApp ();
		}
	}

	private void Reward(){
		int reward = game.gameStatus.currentLevelMoney + 200;

		this.reward.text = "You won " + reward + " $";
		this.levelReward.text = "Level Complete: 200$";
		DataManager.Instance.persistentObject.diamonds += 200;
	}

	private GameHud game{
		get {
			return CustomUnitySingleton<GameHud>.Instance;
		}
	}
}
