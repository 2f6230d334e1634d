// Stand-in for Gamelogic Extensions' MonoBehaviourExtensions: delegate Invoke on any MonoBehaviour.
using System;
using System.Collections;
using UnityEngine;

namespace Gamelogic.Extensions
{
    public static class MonoBehaviourExtensions
    {
        /// <summary>Runs the action after the given (scaled) time, through a coroutine of the component.</summary>
        public static void Invoke(this MonoBehaviour component, Action action, float time)
        {
            component.StartCoroutine(InvokeAfter(action, time));
        }

        private static IEnumerator InvokeAfter(Action action, float time)
        {
            yield return new WaitForSeconds(time);
            action();
        }
    }
}
