using System;

namespace Zalravel.MemoCard.Helpers
{
    public static class EnumHelper
    {
        /// <summary>
        /// Parses a stored enum name, ignoring case; null, blank or unknown names give the default.
        /// </summary>
        public static T ToEnum<T>(string value, T defaultValue) where T : struct
        {
            return Enum.TryParse(value, true, out T result) ? result : defaultValue;
        }
    }
}
