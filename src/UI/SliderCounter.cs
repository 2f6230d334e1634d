/*
 * Holds a CounterHolder and a slider callback, OnValueChange, whose body changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class SliderCounter : MonoBehaviour
    {
        public CounterHolder counterHolder;

        public void OnValueChange(float value)
        {
        }
    }
}
