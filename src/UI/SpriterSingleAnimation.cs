/*
 * Chains two animations: when initAnimation finishes, targetAnimation starts, by default
 * Appearance and then Idle.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class SpriterSingleAnimation : SpriterAnimationHolder
    {
        public string initAnimation = "Appearance";
        public string targetAnimation = "Idle";

        override protected void OnAnimationFinished (string name)
        {
            if (name == initAnimation)
            {
                PlayAnimation(targetAnimation);
            }
        }
    }
}
