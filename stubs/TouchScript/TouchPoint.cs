// Stand-in for TouchScript's TouchPoint: one touch, its screen position, target and layer.
using TouchScript.Layers;
using UnityEngine;

namespace TouchScript
{
    public class TouchPoint
    {
        public Vector2 Position { get; private set; }

        public Transform Target { get; private set; }

        public TouchLayer Layer { get; private set; }
    }
}
