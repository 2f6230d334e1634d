/*
 * Raises onClick whenever the TapGesture on this object reports a tap, and adds a TapGesture if
 * there is none.
 */
using UnityEngine;
using UnityEngine.Events;
using TouchScript.Gestures;

namespace IxroMex.Graphics
{    
    public class TouchObject : MonoBehaviour
    {
        public float gestureDistanceLimit = 0.5f;
        public UnityEvent onClick = new UnityEvent();
        private TapGesture gesture;

        void Awake()
        {
            gesture = GetComponent<TapGesture>();
            if (gesture == null)
            {
                gesture = (TapGesture)gameObject.AddComponent(typeof(TapGesture));
                // gestureDistanceLimit applies only to a gesture added here, and an existing
                // gesture keeps its own limit.
                gesture.DistanceLimit = gestureDistanceLimit;
            }
        }

        void OnEnable()
        {
            // Subscribing in OnEnable and unsubscribing in OnDisable stops taps from firing
            // onClick while the component is disabled.
            gesture.Tapped += OnGesture;
        }

        void OnDisable()
        {
            gesture.Tapped -= OnGesture;
        }

        private void OnGesture(object sender, System.EventArgs e)
        {
            onClick.Invoke();
        }
        
    }
}
