using UnityEngine;

namespace IxroMex
{
    /// <summary>
    /// Position helpers for Transform. They sit in the root namespace so that every project file
    /// sees them.
    /// </summary>
    public static class TransformExtensions
    {
        /// <summary>
        /// Moves the transform to the position's x and y, keeping its own z.
        /// </summary>
        public static void SetXY(this Transform transform, Vector3 position)
        {
            transform.position = new Vector3(position.x, position.y, transform.position.z);
        }
    }
}
