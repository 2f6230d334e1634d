using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Anchor the target transform to a specifed transform.
    /// The anchor uses the Update function to update the target position.
    /// </summary>
    public class TransformAnchor : MonoBehaviour
    {
        public Transform anchorTarget;
        public Vector3 positionOffset;

        void Update()
        {
            if (anchorTarget != null)
            {
                // This writes the target's position, not this object's. The target follows this
                // transform plus the offset.
                anchorTarget.position = ConvertPosition();
            }
        }

        /// <summary>
        /// Overridden to map the point into another space, for example ScreenAnchor.
        /// </summary>
        protected virtual Vector3 ConvertPosition()
        {
            // a simple transformation to world points
            return transform.position + positionOffset;
        }
        
    }
}
