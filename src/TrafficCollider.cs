/*
 * Pauses the parent's spline mover when a Player or carProp collider enters this trigger, and
 * resumes it on any exit. A carProp hit also restarts the path from the beginning after four
 * seconds and makes the parent rigidbody kinematic. Traffic lights pause the mover on red and
 * resume it on green.
 */
using UnityEngine;
using DG.Tweening;

public class TrafficCollider : MonoBehaviour 
{
    void OnTriggerEnter(Collider other)
    {
        float timer = 0f;
        
        if (other.CompareTag("Player"))
        {
            GetComponentInParent<SWS.splineMove>().Pause();
        }
        else if(other.CompareTag("carProp"))
        {
            GetComponentInParent<SWS.splineMove>().Pause();
            
            // A tween on a local float serves as a four-second delay before the reset.
            DOTween.To(() => timer, x => timer = x, 4.0f, 4.0f)
            .OnComplete(()=>
            {
                GetComponentInParent<SWS.splineMove>().ResetToStart();
                GetComponentInParent<SWS.splineMove>().StartMove();
                GetComponentInParent<Rigidbody>().isKinematic = true;
            });
        }
    }
    void OnTriggerExit(Collider other)
    {
        GetComponentInParent<SWS.splineMove>().Resume();
    }

    internal void ProcessHasEnteredTrafficLightTrigger(TrafficSystemTrafficLight trafficLight)
    {
        switch (trafficLight.m_status)
        {
            case TrafficSystemTrafficLight.Status.RED:
                {
                    GetComponentInParent<SWS.splineMove>().Pause();
                    break;
                }
            case TrafficSystemTrafficLight.Status.GREEN:
                {

                    GetComponentInParent<SWS.splineMove>().Resume();
                    break;
                }
        }
    }
}    
