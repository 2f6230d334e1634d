using UnityEngine;
using Gamelogic.Extensions;

namespace IxroMex
{
    /// <summary>
    /// Range tests for MinMaxFloat. They sit in the root namespace so that every project file sees
    /// them.
    /// </summary>
    public static class MinMaxFloatExtensions
    {
        /// <summary>
        /// The value limited to the range: min when below it, max when above it.
        /// </summary>
        public static float Clamp(this MinMaxFloat range, float value)
        {
            return Mathf.Clamp(value, range.min, range.max);
        }

        /// <summary>
        /// True when the value lies in the range, both ends included.
        /// </summary>
        public static bool Between(this MinMaxFloat range, float value)
        {
            return range.min <= value && value <= range.max;
        }
    }
}
