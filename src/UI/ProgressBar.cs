/*
 * Draws a value as the width of progressTransform, clamped to the min to max range and scaled to
 * this object's own width, optionally easing toward new values with a coroutine. Setting Value
 * stores the clamped target at once and then either animates or redraws. Start measures the width,
 * applies initValue only if no value was set earlier, and then draws.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class ProgressBar : MonoBehaviour
    {
        public RectTransform progressTransform;
        public float minValue = 0;
        public float maxValue = 1;
        public float initValue = 0;
        public float progressIndicatorBaseWidth=50;
        public float changeAnimationSmooth;

        float currentValue;
        float animatedValue;
        float maxWidth;
        bool valueSet;
        IEnumerator changeRoutine;

        public float Value
        {
            get
            {
                return currentValue;
            }
            set
            {
                valueSet = true;
                if (value == currentValue)
                    return;
                var v = Mathf.Clamp(value, minValue, maxValue);
                if (changeAnimationSmooth > 0)
                {
                    // Easing starts from the last target, not from the width on screen.
                    animatedValue = currentValue;
                    if (changeRoutine != null)
                        StopCoroutine(changeRoutine);
                    // The stop threshold is 1% of the range, e.g. 0.01 for a range of 0 to 1.
                    changeRoutine = RunChangeValue(v, (maxValue - minValue) / 100);
                    StartCoroutine(changeRoutine);
                }
                else
                {
                    if (changeRoutine != null)
                        StopCoroutine(changeRoutine);
                    ShowValue(v);
                }
                currentValue = v;
            }
        }

        public float GetProgressWidth(float value)
        {
            // Width grows linearly from progressIndicatorBaseWidth and is capped at the full
            // width; e.g. with width 400, base 50 and range 0 to 1, value 0 gives 50, 0.5 gives
            // 250, and 0.875 and above give 400. Before Start, maxWidth is 0, so any earlier draw
            // gives width 0 until Start redraws.
            return Mathf.Min(maxWidth, (maxWidth * (value - minValue) / (maxValue - minValue)) + progressIndicatorBaseWidth);
        }

        // Use this for initialization
        void Start()
        {
            var rect = transform as RectTransform;
            maxWidth = rect.rect.width;
            // A value set before Start (by the list row or screen that made the bar) is kept.
            if (!valueSet)
                Value = initValue;
            // Value ignores a value equal to the current one, so the bar is drawn directly as well.
            ShowValue(currentValue);
        }

        void ShowValue(float v)
        {
            var width = GetProgressWidth(v);
            progressTransform.sizeDelta = new Vector2(width, progressTransform.sizeDelta.y);
        }

        IEnumerator RunChangeValue(float newValue, float epsilon)
        {

            while (Math.Abs(animatedValue - newValue) > epsilon)
            {
                animatedValue = Mathf.Lerp(animatedValue, newValue, Time.deltaTime * changeAnimationSmooth);
                ShowValue(animatedValue);
                yield return null;
            }
            ShowValue(newValue);
            // Clearing the handle tells the setter there is no running routine to stop.
            changeRoutine = null;
        }
    }
}
