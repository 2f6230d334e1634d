using UnityEngine;

namespace IxroMex
{
    /// <summary>
    /// A timer that fires at random intervals between minDelay and maxDelay seconds. TriggerTest is
    /// polled every frame; it is false until Start is called and after Stop.
    /// </summary>
    [System.Serializable]
    public class RandomTrigger
    {
        public float minDelay;
        public float maxDelay;

        private bool started;
        private float triggerTime;

        public RandomTrigger(float minDelay, float maxDelay)
        {
            this.minDelay = minDelay;
            this.maxDelay = maxDelay;
        }

        /// <summary>
        /// Arms the timer for the next random interval from now.
        /// </summary>
        public void Start()
        {
            started = true;
            triggerTime = Time.time + Random.Range(minDelay, maxDelay);
        }

        public void Stop()
        {
            started = false;
        }

        /// <summary>
        /// True once when the interval has passed, and then the next interval starts.
        /// </summary>
        public bool TriggerTest()
        {
            if (!started || Time.time < triggerTime)
            {
                return false;
            }
            Start();
            return true;
        }
    }
}
