/*
 * Each frame, calls the inherited Invoke, which sends methodName to the target, whenever the
 * random trigger's test passes.
 */
using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex.Graphics
{
    public class RandomInvoker : MethodInvoker
    {
        public RandomTrigger randomTrigger;

        void Update()
        {
            if (randomTrigger != null && randomTrigger.TriggerTest())
            {
                Invoke();
            }
        }

    }
}
