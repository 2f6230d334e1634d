/*
 * Shows a whole-number counter in a Text, optionally easing the displayed number toward a new
 * value over several frames. SetValue rounds its input and starts the easing coroutine when
 * changeAnimationSmooth is positive and the component is active; otherwise it shows the number at
 * once. currentValue is updated immediately in both cases, so Value reports the target while the
 * display is still moving.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class CounterHolder : MonoBehaviour
    {
        [Multiline]
        public string counterFormat="{0}";
        public Text counterText;
        public float maxValue;
        public string textForMaxValue;
        public float changeAnimationSmooth;
        public float changeEpsilon = 0.01f;
        
        long currentValue;
        float animatedValue;

        public long Value
        {
            get {
                return currentValue;
            }
            set {
                SetValue(value);
            }
        }
        
        public void SetValue(float value)
        {
            // Rounded to the nearest integer, e.g. 2.6 becomes 3; a value equal to the current one
            // after rounding changes nothing.
            long intValue = Mathf.RoundToInt(value);
            if (intValue == currentValue)
                return;

            if(changeAnimationSmooth > 0 && isActiveAndEnabled)
            {
                // Easing starts from the last target, not from the number on screen, so a change
                // that arrives mid-animation first jumps the display to the previous target.
                animatedValue = currentValue;
                StopAllCoroutines();
                StartCoroutine(RunChangeValue(intValue, changeEpsilon));
            }
            else 
                ShowValue(intValue);
            
            currentValue = intValue;
        }

        public void UpdateValue(int amount)
        {
            Value += amount;
        }

        void Start()
        {
            if (counterText == null)
                counterText = GetComponent<Text>();

            ShowValue(currentValue);
        }

        void ShowValue(long value) {
            // With maxValue 99, any value above 99 shows textForMaxValue; a maxValue of 0 or less
            // turns the cap off.
            if (maxValue > 0 && value > maxValue) {
                counterText.text = textForMaxValue;
            } else {
                counterText.text = string.Format(counterFormat, value);
            }
        }

        IEnumerator RunChangeValue(long newValue, float epsilon)
        {
            while (Mathf.Abs(animatedValue-newValue)>epsilon)
            {
                // Each frame closes the fraction deltaTime*changeAnimationSmooth of the remaining
                // gap, e.g. smooth 5 at 60 fps closes about 8% per frame, until the gap is within
                // epsilon.
                animatedValue = Mathf.Lerp(animatedValue, newValue, Time.deltaTime * changeAnimationSmooth);
                ShowValue(Mathf.RoundToInt(animatedValue));
                yield return null;
            }
            // Shows currentValue rather than newValue; they agree because any newer SetValue stops
            // this coroutine before starting another.
            ShowValue(currentValue);
            yield return null;            
        }
    }
}
