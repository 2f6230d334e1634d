using UnityEngine;

namespace IxroMex.Graphics
{
    /// <summary>
    /// Drives the PointEffector2D on this object, whose area is the CircleCollider2D beside it. The
    /// settings are read when used, since a MultiPointEffectorControler parent overwrites them in its
    /// Start.
    /// </summary>
    public class PointEffectorController : PointEffectorBase
    {
        public bool sourceByTransform;
        /// <summary>
        /// When above 0, Play stops the effector after this many seconds; another Play restarts the
        /// wait.
        /// </summary>
        public float autoStopDelay;

        private PointEffector2D effector;
        private CircleCollider2D area;

        private void Awake()
        {
            effector = GetComponent<PointEffector2D>();
            area = GetComponent<CircleCollider2D>();
        }

        public override void Play()
        {
            effector.enabled = true;
            if (autoStopDelay > 0)
            {
                CancelInvoke("Stop");
                Invoke("Stop", autoStopDelay);
            }
        }

        public override void Stop()
        {
            effector.enabled = false;
        }

        /// <summary>
        /// Moves the source to center, either this object (keeping its z) or the area's offset. A radius
        /// above 0 also resizes the area.
        /// </summary>
        public override void SetEffectorSource(Vector2 center, float radius = 0)
        {
            if (sourceByTransform)
            {
                transform.position = new Vector3(center.x, center.y, transform.position.z);
            }
            else
            {
                area.offset = transform.InverseTransformPoint(center);
            }
            if (radius > 0)
            {
                area.radius = radius;
            }
        }

        public override void SetEffectorForce(float magnitude, float variation = 0)
        {
            effector.forceMagnitude = magnitude;
            effector.forceVariation = variation;
        }
    }
}
