/*
 * Converts world-space positions, directions and vectors into the local space of a transform's
 * parent, returning the input unchanged when the transform has no parent.
 */
using UnityEngine;

namespace TouchScript.Utils
{
    internal static class TransformUtils
    {
        public static Vector3 GlobalToLocalPosition(Transform transform, Vector3 global)
        {
            if (transform.parent == null) return global;
            return transform.parent.InverseTransformPoint(global);
        }

        public static Vector3 GlobalToLocalDirection(Transform transform, Vector3 global)
        {
            if (transform.parent == null) return global;
            return transform.parent.InverseTransformDirection(global);
        }

        /// <summary>
        /// Recurses up the parent chain first, then undoes the parent's local rotation and divides
        /// by its local scale. An axis with zero scale yields 0 instead of dividing by zero. For
        /// example, with an unrotated parent of scale (2,0,1) and no grandparent, (4,3,5) maps to
        /// (2,0,5).
        /// </summary>
        public static Vector3 GlobalToLocalVector(Transform transform, Vector3 global)
        {
            var parent = transform.parent;
            if (parent == null) return global;

            var scale = parent.localScale;
            var p = GlobalToLocalVector(parent, global);
            p = Quaternion.Inverse(parent.localRotation)*p;

            p.x = Mathf.Approximately(scale.x, 0f) ? 0f : p.x/scale.x;
            p.y = Mathf.Approximately(scale.y, 0f) ? 0f : p.y/scale.y;
            p.z = Mathf.Approximately(scale.z, 0f) ? 0f : p.z/scale.z;

            return p;
        }
    }
}
