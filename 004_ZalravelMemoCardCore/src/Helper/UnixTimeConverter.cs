using System;

namespace Zalravel.MemoCard.Core.Helper
{
    public class UnixTimeConverter
    {
        /// <summary>
        /// Treats the input as UTC regardless of its Kind; Convert.ToInt32 throws OverflowException
        /// for dates beyond early 2038.
        /// </summary>
        public static int ConvertDateToUnixTimestamp(DateTime date)
        {
            var start = new DateTime(1970, 1, 1);
            var diff = new TimeSpan(date.Ticks - start.Ticks);

            // Whole seconds only: a fraction is cut off, not rounded up.
            return Convert.ToInt32(Math.Floor(diff.TotalSeconds));
        }
    }
}
