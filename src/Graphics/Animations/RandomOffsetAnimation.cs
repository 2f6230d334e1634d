using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics.Animations {
    /// <summary>
    /// Gives the animation a random offset, to avoid synch issues on looping animations.
    /// </summary>
    public class RandomOffsetAnimation : MonoBehaviour {
        //===Private variables===
        Animator animator;

        //===Public variables===
        public string offsetVariable = "StartOffset";
        /// <summary>
        /// Bounds the random start offset.
        /// </summary>
        public MinMaxFloat offsetRange;

        //===Unity methods===
        void Awake() {
            animator = GetComponent<Animator>();
        }

        void Start() {
            if (animator) {
                // Drawn once per instance at start, so copies begin at different points of the
                // loop.
                animator.SetFloat(offsetVariable, GLRandom.Range(offsetRange));
            }
        }
    }
}
