// Stand-in for the traffic-light asset: a light that cycles green, yellow, red and tells whoever enters its trigger collider
// (and, at each change, the traffic still inside it, not the player, so a car held at red hears the green).
using System.Collections.Generic;
using UnityEngine;

public class TrafficSystemTrafficLight : MonoBehaviour
{
    public enum Status { GREEN, YELLOW, RED }

    public Status m_status = Status.GREEN;
    public float greenTime = 10f, yellowTime = 3f, redTime = 10f;
    float timer;
    readonly List<Collider> inside = new List<Collider>();

    void Update()
    {
        timer += Time.deltaTime;
        float limit = m_status == Status.GREEN ? greenTime : m_status == Status.YELLOW ? yellowTime : redTime;
        if (timer < limit) return;
        timer -= limit;
        m_status = m_status == Status.GREEN ? Status.YELLOW : m_status == Status.YELLOW ? Status.RED : Status.GREEN;
        inside.RemoveAll(c => c == null || !c.gameObject.activeInHierarchy);
        foreach (var c in inside.ToArray()) if (!c.CompareTag("Player")) Tell(c);
    }

    void OnTriggerEnter(Collider other)
    {
        inside.Add(other);
        Tell(other);
    }

    void OnTriggerExit(Collider other) { inside.Remove(other); }

    void Tell(Collider other)
    {
        other.gameObject.SendMessage("ProcessHasEnteredTrafficLightTrigger", this, SendMessageOptions.DontRequireReceiver);
    }
}
