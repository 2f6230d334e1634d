/*
 * Turns a TouchScript press on this object into a UnityEvent, so taps on a map location can be
 * wired to handlers in the inspector.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

using TouchScript.Gestures;

using IxroMex.BackEnd;

namespace IxroMex.Graphics
{
    public class MapLocationBehaviour : MonoBehaviour
    {
        PressGesture pressGesture;

        public UnityEvent onClick = new UnityEvent();

        void Awake()
        {
            // Awake runs before OnEnable, so the gesture exists before the subscription; objects
            // lacking a PressGesture get one added here.
            pressGesture = GetComponent<PressGesture>();
            if (pressGesture == null)
            {
                pressGesture = gameObject.AddComponent(typeof(PressGesture)) as PressGesture;
            }
        }

        void OnEnable()
        {
            pressGesture.Pressed += OnGesturePressed;
        }

        void OnDisable()
        {
            // Mirrors OnEnable so a disabled object stops raising onClick.
            pressGesture.Pressed -= OnGesturePressed;
        }

        void OnGesturePressed(object sender, System.EventArgs e)
        {
            Debug.Log("Pressed on " + gameObject.name);
            onClick.Invoke();
        }
    }
}
