using UnityEngine;

namespace TouchScript.Utils
{
    /// <summary>
    /// Utility class for some often used touch actions.
    /// </summary>
    public static class TouchUtils
    {
        /// <summary>
        /// Determines if the touch point is over a target.
        /// </summary>
        /// <param name="touch">Touch point.</param>
        /// <param name="target">Target to check.</param>
        /// <returns>true if target is under the touch point</returns>
        public static bool IsTouchOnTarget(TouchPoint touch, Transform target)
        {
            // Touches with no layer cannot be hit-tested, so they count as off target.
            if (touch == null || touch.Layer == null || target == null) return false;

            TouchScript.Hit.TouchHit hit;
            if (touch.Layer.Hit(touch.Position, out hit) == Layers.TouchLayer.LayerHitResult.Hit)
            {
                // Hitting any descendant of the target counts as a hit on the target.
                return target == hit.Transform || hit.Transform.IsChildOf(target);
            }

            return false;
        }

        /// <summary>
        /// Determines if the touch point is over its target.
        /// </summary>
        /// <param name="touch">Touch point.</param>
        /// <returns>true if target is under the touch point</returns>
        public static bool IsTouchOnTarget(TouchPoint touch)
        {
            if (touch == null) return false;

            // Uses the touch's own target, which may be null; the overload then returns false.
            return IsTouchOnTarget(touch, touch.Target);
        }
    }
}
