/*
 * Checks the random trigger every frame and fires the inherited animation trigger whenever its
 * test passes. The random trigger starts and stops as this component is enabled and disabled.
 */
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{
    public class RandomAnimationTrigger : AnimationTrigger
    {
        public RandomTrigger randomTrigger;

        void OnEnable()
        {
            randomTrigger.Start();
        }

        void OnDisable()
        {
            randomTrigger.Stop();    
        }

        void Update()
        {
            if (randomTrigger != null && randomTrigger.TriggerTest())
            {
                Trigger();
            }
        }

    }
}
