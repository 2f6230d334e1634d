using UnityEngine;

using Math = System.Math;

namespace TouchScript.Utils
{
    /// <summary>
    /// Utility class for projections.
    /// </summary>
    public static class ProjectionUtils
    {
        /// <summary>
        /// Projects third-dimensional position to a given plane.
        /// </summary>
        /// <param name="position">Position.</param>
        /// <param name="camera">Projection camera.</param>
        /// <param name="projectionPlane">Projection plane.</param>
        /// <returns>Projected position.</returns>
        public static Vector3 CameraToPlaneProjection(Vector2 position, Camera camera, Plane projectionPlane)
        {
            // Raycast sets enter to 0 when the ray runs parallel to the plane, so a miss with zero
            // distance is read as that parallel case, not as a plane behind the camera.
            var enter = 0f;
            var ray = camera.ScreenPointToRay(position);
            var hit = projectionPlane.Raycast(ray, out enter);
            if (!hit && Mathf.Approximately(enter, 0))
            {
                // If ray is parallel to the plane and leads right to plane's local zero hitting it may fail
                // in this case we just return zero position of the plane
                return -projectionPlane.normal * projectionPlane.GetDistanceToPoint(Vector3.zero);
            }
            // For a plane behind the ray, Raycast returns false with a negative enter, so the
            // point lands behind the origin rather than falling back.
            return ray.origin + ray.direction *enter;
        }

        /// <summary>
        /// Projects screen position to a plane.
        /// Actually it just creates a ray using this position and moves it along the Z axis to find a point on a plane.
        /// Might be less operative than raycasting.
        /// </summary>
        /// <param name="position">Screen position.</param>
        /// <param name="projectionPlane">Projection plane.</param>
        /// <returns>Projected position.</returns>
        public static Vector3 ScreenToPlaneProjection(Vector2 position, Plane projectionPlane)
        {
            var enter = 0f;
            // The screen position is used as a world origin looking down +Z, so this only matches
            // the camera projection for an orthographic setup aligned with the Z axis.
            var ray = new Ray(position, Vector3.forward);
            var hit = projectionPlane.Raycast(ray, out enter);
            if (!hit && Mathf.Approximately(enter, 0))
            {
                // If ray is parallel to the plane and leads right to plane's local zero hitting it may fail
                // in this case we just return zero position of the plane
                return -projectionPlane.normal * projectionPlane.GetDistanceToPoint(Vector3.zero);
            }
            // Only Z moves because the ray direction is exactly forward; x and y stay those of the
            // screen position.
            return ray.origin + new Vector3(0, 0, enter);
        }
    }
}
