/*
 * Shows an item at random moments, placing it at a random local x and y, a random z rotation, and
 * firing an animator trigger. randomTrigger is started once in Start, and each frame's TriggerTest
 * decides whether to fire.
 */
using Gamelogic.Extensions;
using UnityEngine;


namespace IxroMex.UI {

    public class RandomItemAppearance : MonoBehaviour {
        public Animator animator;
        public string triggerName;
        public RandomTrigger randomTrigger;
        public MinMaxFloat xRange;
        public MinMaxFloat yRange;
        public MinMaxFloat angleRange;

        private void Start() {
            randomTrigger.Start();
        }

        private void Update() {
            if (randomTrigger.TriggerTest()) {
                // Random position
                transform.SetLocalXY(GLRandom.Range(xRange), GLRandom.Range(yRange));
                transform.SetRotationZ(GLRandom.Range(angleRange));
                animator.SetTrigger(triggerName);
            }
        }
    }
}
