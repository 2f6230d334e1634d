// Stand-in for TouchScript gestures: nothing reads touches here, so the host or a test raises a gesture through its Tap/Press/LongPress/Move method.
using System;
using UnityEngine;

namespace TouchScript.Gestures
{
    public abstract class Gesture : MonoBehaviour
    {
    }

    public class TapGesture : Gesture
    {
        public event EventHandler<EventArgs> Tapped;

        public float DistanceLimit { get; set; }

        /// <summary>Stand-in hook: a tap on this object.</summary>
        public void Tap()
        {
            if (Tapped != null)
            {
                Tapped(this, EventArgs.Empty);
            }
        }
    }

    public class PressGesture : Gesture
    {
        public event EventHandler<EventArgs> Pressed;

        /// <summary>Stand-in hook: a press on this object.</summary>
        public void Press()
        {
            if (Pressed != null)
            {
                Pressed(this, EventArgs.Empty);
            }
        }
    }

    public class LongPressGesture : Gesture
    {
        public event EventHandler<EventArgs> LongPressed;
    }

    public abstract class TransformGestureBase : Gesture
    {
        public event EventHandler<EventArgs> Transformed;

        public Vector3 DeltaPosition { get; private set; }

        /// <summary>1 when the scale is unchanged.</summary>
        public float DeltaScale { get; private set; }

        /// <summary>Stand-in hook: a drag by deltaPosition and a pinch by deltaScale (1 for none) in one frame.</summary>
        public void Move(Vector3 deltaPosition, float deltaScale)
        {
            DeltaPosition = deltaPosition;
            DeltaScale = deltaScale;
            if (Transformed != null)
            {
                Transformed(this, EventArgs.Empty);
            }
        }
    }

    public class TransformGesture : TransformGestureBase
    {
    }

    public class ScreenTransformGesture : TransformGestureBase
    {
    }
}
