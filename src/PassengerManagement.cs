/*
 * Animates passengers boarding and leaving the bus with DOTween sequences. Boarding uses the
 * current station's passenger objects, and leaving uses the bus's own passenger objects. Each
 * passenger is inserted one second after the previous one. It walks to the first and then the
 * second boarding or deboarding point on the player's VehicleViewConfig, and is deactivated on
 * arrival.
 */
using UnityEngine;
using EVP;
using DG.Tweening;

[System.Serializable]
[RequireComponent(typeof(GameHud))]
public class PassengerManagement : MonoBehaviour
{
    internal GameObject player 
    { 
        get { return GameHud.Instance.player; }
    }

    internal LevelClass currentLevel
    {
        get { return GameHud.Instance.currentLevel; }
    }

    internal StationSpot currentBusStation
    {
        get { return currentLevel.busStations[currentLevel.currentSpotIndex]; }
    }

    internal void PassengerAnimation(bool forward = true, System.Action endAction = null)
    {
        if (forward)
        {
            ForwardSequencing(endAction);
        }
        else
        {
            BackwardSequencing(endAction);
        }
    }

    void ForwardSequencing(System.Action endAction = null)
    {
        var mySequence = DOTween.Sequence();

        for (int i = 0; i < currentBusStation.passengersObjects.Length; i++)
        {
            // Only the last passenger carries endAction. With four passengers inserted at 0, 1, 2
            // and 3 seconds and a three-second walk each, it fires about six seconds after the
            // start. With no passengers, it never runs.
            if (i < currentBusStation.passengersObjects.Length - 1)
            {
                mySequence.Insert(i, currentBusStation.passengersObjects[i].GetUp());
            }
            else
            {
                mySequence.Insert(i, currentBusStation.passengersObjects[i].GetUp(() =>
                {
                    if (endAction != null)
                        endAction();

                })
                );
            }
        }
    }

    void BackwardSequencing(System.Action endAction = null)
    {
        var      mySequence = DOTween.Sequence();
        var      busControl = player.GetComponent<BusControls>();

        for (int i = 0; i < busControl.passengersObjects.Length; i++)
        {
            if (i < busControl.passengersObjects.Length - 1)
            {
                mySequence.Insert(i, busControl.passengersObjects[i].GetDown());
            }
            else
            {
                mySequence.Insert(i, busControl.passengersObjects[i].GetDown(() =>
                    {
                        if (endAction != null)
                            endAction();

                    })
                );
            }
        }
    }
}

public static class PassengersUtils
{
    public static Tween GetUp(this GameObject gObject, System.Action endAction = null)
    {
        // Only the first leg is returned and placed in the sequence; the second leg starts from
        // its OnComplete as a separate tween. The animator leaves idle when the first leg starts
        // playing.
        return gObject.transform.DOMove(GameHud.Instance.player.GetComponent<VehicleViewConfig>().boardingPoints[0].position, 2.0f).SetEase(Ease.OutQuad).OnPlay(() => { gObject.GetComponent<Animator>().SetBool("isIdle", false); }).OnComplete(() =>
          { gObject.transform.DOMove(GameHud.Instance.player.GetComponent<VehicleViewConfig>().boardingPoints[1].position, 1.0f).SetEase(Ease.InQuad).OnComplete(() =>
          {
              gObject.SetActive(false);
                    
            if (endAction != null)
            {
                endAction();
            }
          }); });
    }

    public static Tween GetDown(this GameObject gObject, System.Action endAction = null)
    {
        // Makes the passenger visible through Utils.setVisible before the walk out; the legs take
        // one and then two seconds, the reverse of boarding.
        Utils.setVisible(gObject, true);
        return gObject.transform.DOMove(GameHud.Instance.player.GetComponent<VehicleViewConfig>().deboardingPoints[0].position, 1.0f).SetEase(Ease.OutQuad).OnPlay(() => { gObject.GetComponent<Animator>().SetBool("isIdle", false); }).OnComplete(() =>
            { gObject.transform.DOMove(GameHud.Instance.player.GetComponent<VehicleViewConfig>().deboardingPoints[1].position, 2.0f).SetEase(Ease.InQuad).OnComplete(() =>
            {
                gObject.SetActive(false);

                if (endAction != null)
                {
                    endAction();
                }
            }); });
    }
}
