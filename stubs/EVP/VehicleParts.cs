// Stand-in for Edy's Vehicle Physics (EVP): camera controller, view points and rigidbody pause.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode { SmoothFollow, Fixed, TouchDrag, Boarding }

        [System.Serializable]
        public class SmoothFollowSettings { public float distance = 10f, height = 5f, viewHeightRatio = 0.5f; }

        public Mode mode = Mode.SmoothFollow;
        public Transform target, targetFixedPosition, targetFrontView, boardingPosition;
        public bool fixedToggle;
        public SmoothFollowSettings smoothFollowSettings = new SmoothFollowSettings();

        void LateUpdate()
        {
            // TouchDrag has no case, so the camera stays put, unlike EVP, which follows touch
            // drags.
            switch (mode)
            {
                case Mode.SmoothFollow:
                    if (target == null) return;
                    var f = smoothFollowSettings;
                    // Snaps every frame with no smoothing, unlike EVP's damped follow.
                    transform.position = target.position - target.forward * f.distance + Vector3.up * f.height;
                    transform.LookAt(target.position + Vector3.up * (f.height * f.viewHeightRatio));
                    break;
                case Mode.Fixed: Place(fixedToggle ? targetFixedPosition : targetFrontView); break;
                case Mode.Boarding: Place(boardingPosition); break;
            }
        }

        void Place(Transform t)
        {
            if (t == null) return;
            transform.position = t.position;
            transform.rotation = t.rotation;
        }
    }

    public class VehicleViewConfig : MonoBehaviour
    {
        public Transform driverView, frontView, boardingView;
        public Transform[] boardingPoints = new Transform[0], deboardingPoints = new Transform[0];
    }

    public class RigidbodyPause : MonoBehaviour
    {
        bool paused, wasKinematic;

        // While true the Rigidbody is kinematic and still; false gives back its former kinematic state.
        public bool pause
        {
            get { return paused; }
            set
            {
                if (value == paused) return;
                paused = value;
                var rb = GetComponent<Rigidbody>();
                if (rb == null) return;
                if (value) { wasKinematic = rb.isKinematic; rb.isKinematic = true; rb.velocity = Vector3.zero; }
                else rb.isKinematic = wasKinematic;
            }
        }
    }
}
