/*
 * Counts a time span down each frame from a value given in seconds, writes it to a Text and fires
 * onTimeout once when it reaches zero. SetValue sets the time and optionally starts it. Pause and
 * Resume switch counting off and on, and Resume restarts only while time remains. Start uses
 * initTimerInSeconds when it is positive.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace IxroMex.UI
{
    public class CountDownTimer : MonoBehaviour
    {
        [Multiline]
        public string counterFormat="{0:D2}:{1:D2}:{2:D2}";
        [Multiline]
        public string zeroHourFormat="{0:D2}:{1:D2}";
        public Text counterText;
        public int initTimerInSeconds;
        public UnityEvent onTimeout = new UnityEvent();

        TimeSpan currentValue;
        bool running;


        public void SetValue(int seconds, bool startCountdown = true)
        {
            currentValue = TimeSpan.FromSeconds(seconds);
            running = startCountdown;
            // Checking at once shows the new value straight away; SetValue(0) with startCountdown
            // true fires onTimeout immediately.
            CheckTimeValue();
        }

        public void Pause()
        {
            running = false;
        }

        public void Resume()
        {
            if(currentValue>TimeSpan.Zero)
                running = true;
        }

        void Awake()
        {
            if (counterText == null)
                counterText = GetComponent<Text>();
        }

        void Start()
        {
            if(initTimerInSeconds>0)
                SetValue(initTimerInSeconds);
        }
        
        void Update () {
            if (!running)
                return;

            // Time.deltaTime is in seconds. The span can drop below zero within a frame and is
            // clamped back to zero by CheckTimeValue.
            currentValue -= TimeSpan.FromSeconds(Time.deltaTime);

            CheckTimeValue();
        }

        void CheckTimeValue()
        {
            if(currentValue<=TimeSpan.Zero)
            {
                currentValue = TimeSpan.Zero;
                // Only a running countdown fires the event, so SetValue(0, false) or a paused
                // timer at zero just shows zeros. Clearing running afterwards makes the event fire
                // once.
                if (running)
                {
                    Debug.Log("On timeout", this);
                    onTimeout.Invoke();
                    running = false;
                }
            }

            // Under one hour the shorter format is used, e.g. 754 seconds shows "12:34"; a day or
            // more counts on in hours, e.g. two days show "48:00:00". An empty zeroHourFormat
            // always uses the full format.
            if ((int)currentValue.TotalHours == 0 && zeroHourFormat.Length > 0) {
                counterText.text = string.Format(zeroHourFormat, currentValue.Minutes, currentValue.Seconds);
            } else {
                counterText.text = string.Format(counterFormat, (int)currentValue.TotalHours, currentValue.Minutes, currentValue.Seconds);
            }
        }
    }
}
