/*
 * Passes every PointEffectorBase call on to all PointEffectorController components on this object
 * and its children, so that a group of effectors acts as one.
 */
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{    
    public class MultiPointEffectorControler : PointEffectorBase
    {
        public bool sourceByTransform;
        public float autoStopDelay;

        private PointEffectorController[] controllers;

        void Awake()
        {
            // The list is collected once, and by default it leaves out inactive children, so
            // controllers added or activated later are not driven.
            controllers = GetComponentsInChildren<PointEffectorController>();
        }

        void Start()
        {
            // Copies the group's source mode and auto-stop delay onto every controller, replacing
            // their own settings.
            foreach (var controller in controllers)
            {
                controller.sourceByTransform = sourceByTransform;
                controller.autoStopDelay = autoStopDelay;
            }
        }

        public override void Play()
        {
            foreach (var controller in controllers)
            {
                controller.Play();
            }
        }

        public override void Stop()
        {
            foreach (var controller in controllers)
            {
                controller.Stop();
            }
        }

        public override void SetEffectorSource(Vector2 center, float radius = 0)
        {
            foreach (var controller in controllers)
            {
                // Every controller gets the same center and radius.
                controller.SetEffectorSource(center, radius);
            }
        }

        public override void SetEffectorForce(float magnitude, float variation = 0)
        {
            foreach (var controller in controllers)
            {
                controller.SetEffectorForce(magnitude, variation);
            }
        }
    }
}
