// Stand-in for Gamelogic Extensions' GLMonoBehaviour: a MonoBehaviour that can invoke a delegate later.
using System;
using UnityEngine;

namespace Gamelogic.Extensions
{
    public class GLMonoBehaviour : MonoBehaviour
    {
        /// <summary>Runs the action after the given (scaled) time.</summary>
        public void Invoke(Action action, float time)
        {
            MonoBehaviourExtensions.Invoke(this, action, time);
        }
    }
}
