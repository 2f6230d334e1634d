using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// An anchor that anchor the target transform to the specify
    /// position in the screen space with the offset?
    /// </summary>
    public class ScreenAnchor : TransformAnchor
    {
        /// <summary>
        /// Gives the anchored point in screen pixels, via the main camera, so a UI element can
        /// follow a world object.
        /// </summary>
        protected override Vector3 ConvertPosition() 
        {
            return Camera.main.WorldToScreenPoint(base.ConvertPosition());
        }
    }
}
