/*
 * Switches the enabled flag of each listed behaviour with the swapper's state, measured against
 * that target's enabled flag recorded in Awake.
 */
using UnityEngine;

namespace IxroMex.UI
{
    public class EnableSwapper : StateSwapper
    {
        public MonoBehaviour[] targets;
        bool[] initialActiveStates;

        void Awake()
        {
            initialActiveStates = new bool[targets.Length];
            for (int i = 0; i < targets.Length; i++)
                initialActiveStates [i] = targets [i].enabled;
        }

        
        protected override void Swap()
        {
            // Before Awake has run no flags have been recorded, so each target is simply flipped.
            if (initialActiveStates == null)
            {
                foreach (var t in targets)
                    t.enabled = !t.enabled;
                return;
            }
            
            for (int i = 0; i < targets.Length; i++)
            {
                // State true restores each target's Awake value and false inverts it; e.g. a
                // target enabled at Awake is enabled when State is true and disabled when it is
                // false.
                if(State)
                    targets [i].enabled = initialActiveStates [i];
                else
                    targets [i].enabled = !initialActiveStates [i];
            }
        }

        
    }
}
