// Stand-in for Simple Waypoint System's navMove: nothing is navigated; it holds the path settings and the calls made, and reports them back.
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

        /// <summary>True from StartMove until Stop.</summary>
        public bool IsMoving { get; private set; }

        /// <summary>True from Pause until Resume, StartMove or Stop.</summary>
        public bool IsPaused { get; private set; }

        /// <summary>The waypoint the move is heading for: startPoint on StartMove, the index given to GoToWaypoint.</summary>
        public int CurrentPoint { get; private set; }

        public void StartMove()
        {
            IsMoving = true;
            IsPaused = false;
            CurrentPoint = startPoint;
        }

        public void Stop()
        {
            IsMoving = false;
            IsPaused = false;
        }

        public void Pause()
        {
            IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void ChangeSpeed(float value)
        {
            Speed = value;
        }

        public void GoToWaypoint(int index)
        {
            CurrentPoint = index;
        }
    }
}
