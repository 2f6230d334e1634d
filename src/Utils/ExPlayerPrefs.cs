using System;
using System.Globalization;
using UnityEngine;

namespace IxroMex.Utils
{
    /// <summary>
    /// PlayerPrefs conveniences: one-time flags, read-once values and stored timestamps.
    /// </summary>
    public static class ExPlayerPrefs
    {
        /// <summary>
        /// Returns whether the flag was already set, then sets it: false on the first call, true after.
        /// </summary>
        public static bool OneTimeBool(string key)
        {
            bool wasSet = PlayerPrefs.GetInt(key, 0) != 0;
            PlayerPrefs.SetInt(key, 1);
            return wasSet;
        }

        /// <summary>
        /// Reads an int flag (nonzero is true) and deletes the key.
        /// </summary>
        public static bool GetBoolAndRemove(string key)
        {
            bool value = PlayerPrefs.GetInt(key, 0) != 0;
            PlayerPrefs.DeleteKey(key);
            return value;
        }

        /// <summary>
        /// Reads the string and deletes the key; "" when absent, never null.
        /// </summary>
        public static string GetStringAndRemove(string key)
        {
            string value = PlayerPrefs.GetString(key, string.Empty);
            PlayerPrefs.DeleteKey(key);
            return value;
        }

        /// <summary>
        /// Time elapsed since the date and time stored under key as text (round-trip "o" or invariant
        /// form; without a zone it is local time); null when none, or an unreadable one, is stored.
        /// </summary>
        public static TimeSpan? GetTimeSpan(string key)
        {
            DateTime since;
            if (!DateTime.TryParse(PlayerPrefs.GetString(key, string.Empty), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out since))
            {
                return null;
            }
            return DateTime.UtcNow - since.ToUniversalTime();
        }
    }
}
