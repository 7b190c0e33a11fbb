// Stand-in for Simple Waypoint System (SWS): splineMove walks its transform along its waypoints, looping.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public Transform[] waypoints = new Transform[0];
        public float speed = 5f;
        int next;
        bool moving, paused;

        // Starts the path from its first waypoint.
        public void StartMove()
        {
            if (waypoints.Length == 0) return;
            transform.position = waypoints[0].position;
            next = 1 % waypoints.Length;
            moving = true; paused = false;
        }

        public void Stop() { moving = false; paused = false; }
        public void Pause() { paused = true; }
        public void Resume() { paused = false; }

        public void ResetToStart()
        {
            Stop();
            if (waypoints.Length == 0) return;
            transform.position = waypoints[0].position;
            next = 1 % waypoints.Length;
        }

        void Update()
        {
            if (!moving || paused || waypoints.Length == 0) return;
            float step = speed * Time.deltaTime;
            for (int n = 0; n <= waypoints.Length && step > 0; n++)
            {
                Vector3 to = waypoints[next].position, d = to - transform.position;
                float dist = d.magnitude;
                if (dist > 0.001f) transform.LookAt(to);
                // Moves straight between waypoints and always loops, unlike SWS's curved path and
                // loop settings.
                if (dist > step) { transform.position += d * (step / dist); return; }
                transform.position = to;
                step -= dist;
                next = (next + 1) % waypoints.Length;
            }
        }
    }
}
