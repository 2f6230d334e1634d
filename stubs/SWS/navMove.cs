// Stand-in for Simple Waypoint System's navMove: nothing is navigated; it holds the path settings and the last speed set.
using UnityEngine;

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public int startPoint;
        public bool moveToPath;

        /// <summary>The last speed set by ChangeSpeed.</summary>
        public float Speed { get; private set; }

        public void StartMove()
        {
        }

        public void Stop()
        {
        }

        public void Pause()
        {
        }

        public void Resume()
        {
        }

        public void ChangeSpeed(float value)
        {
            Speed = value;
        }

        public void GoToWaypoint(int index)
        {
        }
    }
}
