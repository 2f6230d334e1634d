/*
 * Makes an object movable through TouchScript's transform gesture and transformer, which are
 * required together with a 2D collider. When a LongPressGesture is assigned, a long press destroys
 * the object.
 */
using UnityEngine;
using UnityEngine.Events;
using TouchScript.Gestures;
using TouchScript.Behaviors;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{
    [RequireComponent(typeof(TransformGesture), typeof(Transformer), typeof(Collider2D))]
    public class TransformGuestureControl : MonoBehaviour
    {
        public LongPressGesture longPressDelete;

        void OnEnable()
        {
            if (longPressDelete)
            {
                longPressDelete.LongPressed += OnLongPressed;
            }
        }

        void OnDisable()
        {
            if (longPressDelete)
            {
                longPressDelete.LongPressed -= OnLongPressed;
            }
        }

        private void OnLongPressed(object sender, System.EventArgs args)
        {
            // This destroys the whole object, not just the gesture.
            Destroy(gameObject);
        }
    }
}
