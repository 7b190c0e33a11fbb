// Stand-in for Edy's Vehicle Physics (EVP): a physics-lite vehicle that moves its transform each FixedUpdate.
using UnityEngine;

namespace EVP
{
    public struct WheelData { public Vector3 tireForce; }

    public class VehicleController : MonoBehaviour
    {
        public float maxSpeedForward = 27.78f, maxSpeedReverse = 8f, maxSteerAngle = 35f;
        public float maxDriveForce = 2000f, maxBrakeForce = 3000f, tireFriction = 1f;
        public float defaultGroundGrip = 1f, defaultGroundDrag = 0f;
        public float steerInput, throttleInput, brakeInput, handbrakeInput;
        public WheelData[] wheelData = new WheelData[4];
        public WheelCollider[] wheelColliders = new WheelCollider[0];
        float m_speed;

        public float speed { get { return m_speed; } }

        public void SetWheels(WheelCollider[] colliders)
        {
            wheelColliders = colliders ?? new WheelCollider[0];
            wheelData = new WheelData[Mathf.Max(4, wheelColliders.Length)];
        }

        void Awake() { wheelData = (WheelData[])wheelData.Clone(); }

        void FixedUpdate()
        {
            var rb = GetComponent<Rigidbody>();
            bool still = rb != null && rb.isKinematic;
            float tire = !still && brakeInput >= 1 && m_speed > 0 ? -maxBrakeForce : 0;   // only while the brake slows it
            for (int i = 0; i < wheelData.Length; i++) wheelData[i].tireForce = new Vector3(0, tire, 0);
            if (still) { m_speed = 0; return; }

            float dt = Time.deltaTime, mass = rb != null && rb.mass > 0 ? rb.mass : 1f;
            float s = m_speed;
            s += throttleInput * maxDriveForce / mass * dt;
            if (brakeInput > 0)
            {
                if (s > 0) s = Mathf.Max(0, s - brakeInput * maxBrakeForce / mass * dt);
                else s -= brakeInput * maxDriveForce / mass * dt;   // at a stop the brake drives backwards
            }
            if (handbrakeInput > 0) s = Mathf.MoveTowards(s, 0, handbrakeInput * maxBrakeForce / mass * dt);
            s -= s * Mathf.Clamp01(defaultGroundDrag * dt);
            m_speed = s = Mathf.Clamp(s, -maxSpeedReverse, maxSpeedForward);

            float yaw = steerInput * maxSteerAngle * s / 5f * dt;
            if (yaw != 0) transform.rotation = Quaternion.Euler(0, yaw, 0) * transform.rotation;
            // Moves the transform directly and simulates no wheel colliders or tire grip, unlike
            // EVP.
            transform.position += transform.forward * (s * dt);
            if (rb != null) rb.velocity = transform.forward * s;
        }

        // Stops the vehicle and sets it upright, keeping only its heading.
        public void ResetVehicle()
        {
            m_speed = 0;
            var rb = GetComponent<Rigidbody>();
            if (rb != null) rb.velocity = Vector3.zero;
            transform.rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);
            for (int i = 0; i < wheelData.Length; i++) wheelData[i].tireForce = Vector3.zero;
        }
    }
}
