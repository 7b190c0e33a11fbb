// Stand-in for the traffic-light asset: a light that cycles green, yellow, red and tells whoever enters its trigger.
using UnityEngine;

public class TrafficSystemTrafficLight : MonoBehaviour
{
    public enum Status { GREEN, YELLOW, RED }

    public Status m_status = Status.GREEN;
    public float greenTime = 10f, yellowTime = 3f, redTime = 10f;
    float timer;

    void Awake()
    {
        var c = GetComponent<Collider>();
        if (c == null) c = gameObject.AddComponent<BoxCollider>();
        c.isTrigger = true;
    }

    void Update()
    {
        timer += Time.deltaTime;
        float limit = m_status == Status.GREEN ? greenTime : m_status == Status.YELLOW ? yellowTime : redTime;
        if (timer < limit) return;
        timer -= limit;
        m_status = m_status == Status.GREEN ? Status.YELLOW : m_status == Status.YELLOW ? Status.RED : Status.GREEN;
    }

    void OnTriggerEnter(Collider other)
    {
        other.gameObject.SendMessage("ProcessHasEnteredTrafficLightTrigger", this, SendMessageOptions.DontRequireReceiver);
        var rb = other.attachedRigidbody;
        if (rb != null && rb.gameObject != other.gameObject)
            rb.gameObject.SendMessage("ProcessHasEnteredTrafficLightTrigger", this, SendMessageOptions.DontRequireReceiver);
    }
}
