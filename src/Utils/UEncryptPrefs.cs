using UnityEngine;

namespace IxroMex.Utils
{
    /// <summary>
    /// PlayerPrefs values kept as plain text: no cipher is applied.
    /// </summary>
    public static class UEncryptPrefs
    {
        public static void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
        }

        /// <summary>
        /// Returns "" when the key is absent.
        /// </summary>
        public static string GetString(string key)
        {
            return PlayerPrefs.GetString(key);
        }

        public static void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
        }

        public static float GetFloat(string key, float defaultValue)
        {
            return PlayerPrefs.GetFloat(key, defaultValue);
        }
    }
}
