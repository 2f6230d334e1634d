using System;

namespace IxroMex.Utils
{
    public static class EnumHelper
    {
        /// <summary>
        /// Returns the member named value (case as written), or defaultValue for a null, unknown or
        /// numeric name.
        /// </summary>
        public static T TryParse<T>(Type enumType, string value, T defaultValue)
        {
            if (value == null || !Enum.IsDefined(enumType, value))
            {
                return defaultValue;
            }
            return (T)Enum.Parse(enumType, value);
        }
    }
}
