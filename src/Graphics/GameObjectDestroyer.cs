/*
 * Destroys a target object on request, after either the inspector delay or a delay passed by the
 * caller.
 */
using UnityEngine;

namespace IxroMex.Graphics
{
    public class GameObjectDestroyer : MonoBehaviour
    {
        public GameObject target;
        public string findParentTag;
        public float destroyDelay;

        void Start()
        {
            // The target is chosen in this order: the assigned object, then the first object
            // tagged findParentTag, then this object. ScheduleDestroy depends on Start having
            // already run.
            if (target == null)
            {
                if (findParentTag != null && findParentTag.Length > 0)
                {
                    target = GameObject.FindWithTag(findParentTag);
                }
                else 
                {
                    target = gameObject;
                }
            }
        }

        public void ScheduleDestroy()
        {
            Destroy(target, destroyDelay);
        }

        public void ScheduleDestroy(float delay)
        {
            Destroy(target, delay);
        }

    }
}
