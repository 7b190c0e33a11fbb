/*
 * Shows score notifications on the HUD and applies their diamond rewards or penalties.
 * Traffic-light and station events call SetNotification. It colours the reward text green or red,
 * adds or subtracts diamonds and updates the HUD money. When passengers are aboard, it also shifts
 * the passenger mood image. ShowNotification animates the text and blocks further showings for two
 * seconds. It also caches the game type that LightsNotification uses as an array index, so it must
 * run before lights are scored. StationNotification then advances to the next spot, wins the game
 * in Career, or picks a random spot in Arcade.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

[System.Serializable]
[RequireComponent(typeof(GameHud))]
public class NotificationHandler : MonoBehaviour
{
    internal const float     NOTIFICATIONDURATION = 2.0f;
    internal const float         BRAKETIMER       = 1.0f;
    /// <summary>
    /// Light amounts are indexed by (int)currentGameType, so each array needs an entry for every
    /// game type value; with these defaults, a type of value 1 earns 50 on green and loses 25 on
    /// red.
    /// </summary>
    public int[]     greenLights     = new int[] {25, 50};
    public int[]     redLights       = new int[] {0, 25};

    [Space(10)]
    public int[] stationRewards = new int[] { 25, 50 };
    internal bool lightsType;
    internal int[] reward = new int[] { 0, 2000,3000, 5000 };

    private GameType currentGameType;
    public  GameStatus         gameStatus;
    public GameObject breakIndicator;

    public DataManager dataManager
    {
        get { return DataManager.Instance; }
    }

    public GameHud game
    {
        get { return GameHud.Instance; }
    }

    internal bool isNotificationShown, isNotificationLocked, isFirstStation;

    /// <summary>
    /// Calls made while one is showing are ignored until the 2-second timer ends. The callback runs
    /// only when accepted, and currentGameType is cached here for the light handler.
    /// </summary>
    public void ShowNotification(System.Action callback = null)
    {
        currentGameType = dataManager.currentGameType;
        isNotificationShown = true;
        float timer = 0.0f;

        // The lock is the guard that matters: it stays set until the two-second timer tween
        // completes, so a second call in that window skips both the callback and the animation.
        if (isNotificationShown && !isNotificationLocked)
        { 
            isNotificationLocked = true;

            if (callback != null)
            {
                callback();
            }

            Utils.SetActive(gameStatus.textObjects.statusReward, true);

            gameStatus.textObjects.statusReward.transform.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 2.0f)
            .OnComplete(() =>
            {
                gameStatus.textObjects.statusReward.transform.localScale = Vector3.one;
            });

            gameStatus.textObjects.statusReward.DOFade(0, 3.0f);
            // Tweens a local float from 0 to 2 over 2 seconds purely as a timer; when it
            // completes, it releases the lock and hides the text.
            DOTween.To(() => timer, x => timer = x, NOTIFICATIONDURATION, NOTIFICATIONDURATION)
            .OnComplete(() =>
            {
                isNotificationShown = false;
                isNotificationLocked = false;
                Utils.SetActive(gameStatus.textObjects.statusReward, false);
            });
        }
    }

    public void LightsNotification(TrafficSystemTrafficLight trafficLight)
    {

        switch (trafficLight.m_status)
        {
            case TrafficSystemTrafficLight.Status.GREEN:
                {
                    SetNotification(true, greenLights[(int)currentGameType], " Passed on Green");
                    break;
                }
            case TrafficSystemTrafficLight.Status.RED:
                {
                    SetNotification(false, redLights[(int)currentGameType], " Passed on Red");
                    break;
                }
        }
    }

    public void StationNotification()
    {
        // Spot index 0 pays nothing. Later spots pay the leaving passengers times the station
        // reward for the game type, so 4 leaving at 25 each gives +100.
        if (game.currentLevel.currentSpotIndex > 0)
        {
            SetNotification(true, game.currentLevel.currentSpot.passengers.leavingPassengers * stationRewards[(int)dataManager.currentGameType], " Reward for Passengers");
        }

        switch (dataManager.currentGameType)
        {
            case GameType.Arcade:
                {
                    game.currentLevel.goRandomSpot();
                    break;
                }
            case GameType.Career:
                {
                    // Reaching the last station index in Career wins the game instead of
                    // advancing.
                    if (game.currentLevel.currentSpotIndex == game.currentLevel.busStations.Length - 1)
                    {
                        game.winGame();
                    }
                    else
                    {
                        game.currentLevel.goNextSpot();
                    }
                    break;
                }    
        }
    }

    public void SetNotification(bool type, int amount, string reason = null, System.Action callback = null)
    {
        gameStatus.textObjects.statusReward.color = !type ? Color.red : Color.green;

        // Mood changes only when someone is aboard, but the amount is applied either way.
        if (game.player.GetComponent<BusControls>().boardedPassengers > 0)
        {
            SetMood(type);
        }


        if (type)
        {
            dataManager.persistentObject.diamonds += amount;
            gameStatus.textObjects.statusReward.text = "+" + amount.ToString() + reason;
            game.gameStatus.UpdateMoney(amount);
        }
        else
        {
            dataManager.persistentObject.diamonds -= amount;
            gameStatus.textObjects.statusReward.text = "-" + amount.ToString() + reason;
            game.gameStatus.UpdateMoney(-amount);
        }

        print(dataManager.persistentObject.diamonds + "Number of diamonds AFTER");
        if (callback != null)
        {
        callback(); 
        }
    }

    public void SetMood(bool mood)
    {
        if (!mood)
        {
            // The mood index runs from 0 to 2: a penalty raises it by one up to 2, and a reward
            // lowers it by one down to 0, so a penalty at 2 leaves it at 2.
            gameStatus.textObjects.passengersImage.index = gameStatus.textObjects.passengersImage.index < 2 ? gameStatus.textObjects.passengersImage.index + 1 : 2;
        }
        else
        {
            gameStatus.textObjects.passengersImage.index = gameStatus.textObjects.passengersImage.index > 0 ? gameStatus.textObjects.passengersImage.index - 1 : 0;
        }
        gameStatus.textObjects.passengersImage.Show(gameStatus.textObjects.passengersImage.index);  
    }
}
