/*
 * Moves this object toward a target transform once running is set, either at Start or by Run, at a
 * speed that grows by acceleration each second. On arrival it snaps onto the target, fires
 * onTarget, stops, and optionally destroys itself after destroyDelay.
 */
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.Graphics
{
    public class MoveToRountine : MonoBehaviour
    {
        public string targetTag;
        public Transform target;
        public float speed;
        public float acceleration;
        public bool runOnStart;
        public bool destroyOnTarget;
        public float distanceEpsilon = 0.01f;
        public float destroyDelay = 1.0f;

        [SerializeField]
        private UnityEvent onTarget = new UnityEvent();

        private bool running;

        // Use this for initialization
        void Start()
        {
            if (target == null)
            {
                target = GameObject.FindWithTag(targetTag).transform;
            }
            running = runOnStart;
        }

        // Update is called once per frame
        void Update()
        {
            if (!running) return;
            // The speed field is changed in place, so a later call to Run continues at the speed
            // already reached.
            speed += acceleration * Time.deltaTime;

            var distance = speed * Time.deltaTime;
            // MoveTowards never overshoots, so each step is capped at the remaining distance.
            transform.position = Vector3.MoveTowards(transform.position, target.position, distance);

            if (Vector3.Distance(transform.position, target.position) < distanceEpsilon)
            {
                transform.position = target.position;
                onTarget.Invoke();
                running = false;
                if (destroyOnTarget) 
                {
                    Destroy(gameObject, destroyDelay);
                }
            }
        }

        public void Run()
        {
            running = true;    
        }

    }
}
