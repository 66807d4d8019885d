/*
 * Parses a date string and substitutes the current UTC time whenever DateTime.TryParse fails.
 */
using System;

namespace Fenvivia.Common.Helpers
{
    public static class DateTimeHelper
    {
        public static DateTime SafeParse(string dateStr)
        {
            DateTime result;
            // A null string also fails TryParse and falls back to UtcNow.
            if (!DateTime.TryParse(dateStr, out result))
                result = DateTime.UtcNow;
            return result;
        }
    }
}
