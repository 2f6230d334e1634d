// Stand-in for Simple Waypoint System's navMove: nothing is navigated; it holds the path settings and the last speed set,
// and a started path reaches its end a frame later.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace SWS
{
    public class navMove : MonoBehaviour
    {
        public Transform[] waypoints;
        public int startPoint;
        public bool moveToPath;

        /// <summary>One event a waypoint, raised when the mover reaches it: here the last one's, at the end of the path.</summary>
        public List<UnityEvent> events = new List<UnityEvent>();

        /// <summary>The last speed set by ChangeSpeed.</summary>
        public float Speed { get; private set; }

        public void StartMove()
        {
            StopAllCoroutines();
            StartCoroutine(Move());
        }

        public void Stop()
        {
            StopAllCoroutines();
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

        private IEnumerator Move()
        {
            yield return null;
            events[waypoints.Length - 1].Invoke();
        }
    }
}
