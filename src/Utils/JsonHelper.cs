using System.Collections;
using System.Globalization;
using LitJson;

namespace IxroMex.Utils
{
    /// <summary>
    /// Lenient reads of LitJson values: a null, JSON-null or wrongly typed value gives the default
    /// instead of throwing.
    /// </summary>
    public static class JsonHelper
    {
        /// <summary>
        /// A string gives its value and another scalar its JSON text; null, objects and arrays give the
        /// default.
        /// </summary>
        public static string ValueAsString(this JsonData data, string defaultValue)
        {
            if (data == null || data.IsObject || data.IsArray)
            {
                return defaultValue;
            }
            return data.IsString ? (string)data : data.ToJson();
        }

        /// <summary>
        /// Longs and doubles are cast and numeric strings parsed; anything else gives the default.
        /// </summary>
        public static int ValueAsInt(this JsonData data, int defaultValue)
        {
            return (int)ValueAsLong(data, defaultValue);
        }

        /// <summary>
        /// Reads data[key] when data is an object holding key, else returns the default.
        /// </summary>
        public static int ValueAsInt(this JsonData data, string key, int defaultValue)
        {
            return ValueAsInt(ValueAsJson(data, key), defaultValue);
        }

        public static long ValueAsLong(this JsonData data, long defaultValue)
        {
            if (data == null)
            {
                return defaultValue;
            }
            if (data.IsInt)
            {
                return (int)data;
            }
            if (data.IsLong)
            {
                return (long)data;
            }
            if (data.IsDouble)
            {
                return (long)(double)data;
            }
            long value;
            if (data.IsString && long.TryParse((string)data, NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        public static float ValueAsFloat(this JsonData data, float defaultValue)
        {
            if (data == null)
            {
                return defaultValue;
            }
            if (data.IsDouble)
            {
                return (float)(double)data;
            }
            if (data.IsInt || data.IsLong)
            {
                return ValueAsLong(data, 0);
            }
            float value;
            if (data.IsString && float.TryParse((string)data, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return defaultValue;
        }

        /// <summary>
        /// Returns data[key], or null when data is not an object or has no such key; never throws.
        /// </summary>
        public static JsonData ValueAsJson(this JsonData data, string key)
        {
            if (data == null || !data.IsObject || !data.ContainsKey(key))
            {
                return null;
            }
            return data[key];
        }

        /// <summary>
        /// Returns data[key] as a list when it is an array, else null.
        /// </summary>
        public static IList ValueAsList(this JsonData data, string key)
        {
            JsonData list = ValueAsJson(data, key);
            return list != null && list.IsArray ? (IList)list : null;
        }
    }
}
