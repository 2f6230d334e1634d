using System;
using System.Collections.Generic;
using UnityEngine;

namespace TouchScript.Utils
{
    /// <summary>
    /// Used to store a sequence of timestamped points.
    /// </summary>
    /// <typeparam name="T">A type of element.</typeparam>
    internal sealed class TimedSequence<T>
    {
        /// <summary>
        /// Both lists grow and shrink together: index i of points always pairs with index i of
        /// timestamps.
        /// </summary>
        private List<T> points = new List<T>();
        private List<float> timestamps = new List<float>();

        /// <summary>
        /// Initializes a new instance of the <see cref="TimedSequence&lt;T&gt;"/> class.
        /// </summary>
        public TimedSequence()
        {}

        /// <summary>
        /// Adds an element to the sequence with current time.
        /// </summary>
        /// <param name="element">Added element.</param>
        public void Add(T element)
        {
            Add(element, Time.time);
        }

        /// <summary>
        /// Adds an element to the sequence with a given time.
        /// </summary>
        /// <param name="element">Added element.</param>
        /// <param name="time">Timestamp.</param>
        public void Add(T element, float time)
        {
            points.Add(element);
            timestamps.Add(time);
        }

        /// <summary>
        /// Resets the sequence.
        /// </summary>
        public void Clear()
        {
            points.Clear();
            timestamps.Clear();
        }

        /// <summary>
        /// Finds elements added later than a specific time.
        /// </summary>
        /// <param name="time">Time to search from.</param>
        /// <returns>List of elements.</returns>
        public IList<T> FindElementsLaterThan(float time)
        {
            // The search walks backward and stops at the first old entry, so it assumes timestamps
            // were added in non-decreasing order; an out-of-order entry hides everything before
            // it.
            List<T> result = new List<T>();
            
            int i;
            for (i = points.Count - 1; i >= 0; i--)
            {
                // Strictly later: an element stamped exactly at time is excluded.
                if (timestamps[i] > time)
                    result.Add(points[i]);
                else
                    break;
            }

            // Collected newest first, so reversing restores insertion order.
            result.Reverse();

            return result;
        }

        /// <summary>
        /// Finds elements added later than a specific time.
        /// </summary>
        /// <param name="time">Time to search from.</param>
        /// <param name="lastTime">Last element time.</param>
        /// <returns>List of elements.</returns>
        public IList<T> FindElementsLaterThan(float time, out float lastTime)
        {
            List<T> result = new List<T>();

            int i;
            for (i = points.Count - 1; i >= 0; i--)
            {
                if (timestamps[i] > time)
                    result.Add(points[i]);
                else
                    break;
            }

            result.Reverse();
            // The loop stops at the last element not newer than time, so i + 1 is the oldest
            // returned element; with nothing returned i equals Count - 1 and lastTime falls back
            // to the query time.
            if (i < points.Count - 1) // If we actually returned something
            {
                lastTime = timestamps[i + 1];
            }
            else
            {
                lastTime = time;
            }

            return result;
        }

        /// <summary>
        /// Finds elements added later than a specific time, filtered by some predicate.
        /// </summary>
        /// <param name="time">Time to search from.</param>
        /// <param name="predicate">Filtering function.</param>
        /// <returns>List of elements.</returns>
        public IList<T> FindElementsLaterThan(float time, Predicate<T> predicate)
        {
            List<T> result = new List<T>();

            int i;
            for (i = points.Count - 1; i >= 0; i--)
            {
                // The predicate only filters; the search still stops at the first old timestamp
                // regardless of whether older elements would match.
                if (timestamps[i] > time)
                {
                    if (predicate(points[i]))
                        result.Add(points[i]);
                }
                else
                {
                    break;
                }
            }

            result.Reverse();

            return result;
        }
    }
}
