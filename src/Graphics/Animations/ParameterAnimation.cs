/*
 * Pushes one float to a named parameter on the Animator on this GameObject, once in Start and
 * again on every SetValue call.
 */
using UnityEngine;

namespace IxroMex.Graphics.Animations {
    /// <summary>
    /// Sets the parameter on startup.
    /// </summary>
    public class ParameterAnimation : MonoBehaviour {
        //===Private variables===
        Animator animator;

        //===Public variables===
        public string variableName = "SpeedScale";
        public float variableValue = 1;

        //===Unity methods===
        void Awake() {
            animator = GetComponent<Animator>();
        }

        void Start() {
            if (animator) {
                animator.SetFloat(variableName, variableValue);
            }
        }

        //===Public methods===
        public void SetValue(float value) {
            // Stored first, so a call made before Start is still applied when Start runs.
            variableValue = value;
            if (animator) {
                animator.SetFloat(variableName, variableValue);
            }
        }
    }
}
