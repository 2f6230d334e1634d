using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Sets a trigger on the Animator of this object. The Animator is looked up on first use, so
    /// subclasses are free to use every Unity message.
    /// </summary>
    public class AnimationTrigger : MonoBehaviour
    {
        public string triggerName = "Trigger";

        private Animator animator;

        /// <summary>
        /// Does nothing without an Animator on this object.
        /// </summary>
        public void Trigger()
        {
            if (animator == null)
            {
                animator = GetComponent<Animator>();
            }
            if (animator)
            {
                animator.SetTrigger(triggerName);
            }
        }
    }
}
