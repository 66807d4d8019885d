/*
 * Parses a date string under the current culture and returns the current UTC time instead whenever
 * parsing fails, null input included.
 */
using System;

namespace Fenvivia.Common.Helpers
{
    public static class DateTimeHelper
    {
        /// <summary>
        /// Never blow up.
        /// </summary>
        public static DateTime SafeParse(string dateStr)
        {
            DateTime result;
            if (!DateTime.TryParse(dateStr, out result))
            {
                // Be optimistic. :)
                result = DateTime.UtcNow;
            }
            return result;
        }
    }
}
