using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Sets a bool parameter on the Animator of this object, looked up on first use.
    /// </summary>
    public class AnimationToggle : MonoBehaviour
    {
        public string parameterName = "Toggle";

        private Animator animator;

        /// <summary>
        /// Does nothing without an Animator on this object.
        /// </summary>
        public void Set(bool value)
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            if (animator)
            {
                animator.SetBool(parameterName, value);
            }
        }
    }
}
