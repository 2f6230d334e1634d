/*
 * Flips a target object's active state on request. It also flips it once automatically after
 * autoToggleDelay seconds when that delay is positive.
 */
using UnityEngine;

namespace IxroMex.Graphics
{
    public class GameObjectEnableToggle : MonoBehaviour
    {
        public GameObject target;
        public string findParentTag;
        public float autoToggleDelay;

        void Start()
        {
            // The target is the assigned object, else the first object tagged findParentTag, else
            // this object.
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

            if (autoToggleDelay > 0)
            {
                // Invoke looks Toggle up by its name, so renaming Toggle breaks the automatic
                // toggle without any error.
                Invoke("Toggle", autoToggleDelay);
            }
        }


        public void Toggle()
        {
            target.SetActive(!target.activeSelf);
        }

    }
}
