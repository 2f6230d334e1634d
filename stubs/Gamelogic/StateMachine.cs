// Stand-in for Gamelogic Extensions' StateMachine<TLabel>: labelled states with start, update and stop actions.
using System;
using System.Collections.Generic;

namespace Gamelogic.Extensions
{
    public class StateMachine<TLabel>
    {
        private class State
        {
            public Action onStart;
            public Action onUpdate;
            public Action onStop;
        }

        private readonly Dictionary<TLabel, State> states = new Dictionary<TLabel, State>();
        private State current;
        private TLabel currentLabel;

        /// <summary>Setting it stops the current state and starts the new one, even when it is the same.</summary>
        public TLabel CurrentState
        {
            get { return currentLabel; }
            set
            {
                if (current != null && current.onStop != null)
                    current.onStop();
                currentLabel = value;
                current = states[value];
                if (current.onStart != null)
                    current.onStart();
            }
        }

        public void AddState(TLabel label, Action onStart = null, Action onUpdate = null, Action onStop = null)
        {
            states[label] = new State { onStart = onStart, onUpdate = onUpdate, onStop = onStop };
        }

        /// <summary>Runs the current state's update action.</summary>
        public void Update()
        {
            if (current != null && current.onUpdate != null)
                current.onUpdate();
        }
    }
}
