/*
 * Sends a message by name to a target object, which is found by targetTag at Start when none is
 * assigned. Invoke does nothing while the target is null.
 */
using UnityEngine;
using UnityEngine.Events;

namespace IxroMex.Graphics
{
    public class MethodInvoker : MonoBehaviour
    {
        public GameObject target;
        public string targetTag;
        public string methodName;

        void Start()
        {
            if (target == null)
            {
                target = GameObject.FindGameObjectWithTag(targetTag);
            }
        }

        public void Invoke()
        {
            if (target != null)
            {
                target.SendMessage(methodName);
            }
        }
    }
}
