using System;
using System.Text;

namespace Fenvivia.Common.Helpers
{
    public static class StringExtensions
    {
        public static byte[] GetBytes(this string str)
        {
            return Encoding.UTF8.GetBytes(str);
        }

        public static string AsBase4KString(this string standardString)
        {
            return standardString.GetBytes().ToBase4KString();
        }

        public static string AsUnicodeString(this string base4KString)
        {
            return base4KString.FromBase4KString().GetString();
        }

        /// <summary>
        /// The encoded text is turned into UTF-8 bytes before decoding, because Base4K works on
        /// bytes rather than on chars.
        /// </summary>
        public static byte[] FromBase4KString(this string encoded)
        {
            return Base4K.Decode(Encoding.UTF8.GetBytes(encoded));
        }

        public static bool IsBase4KString(this string encoded)
        {
            return Encoding.UTF8.GetBytes(encoded).IsBase4KEncoded();
        }

        /// <summary>
        /// Null, empty and whitespace-only strings are returned unchanged instead of being passed
        /// to environment-variable expansion.
        /// </summary>
        public static String Expanded(this string str)
        {
            if (String.IsNullOrWhiteSpace(str))
            {
                return str;
            }
            return Environment.ExpandEnvironmentVariables(str);
        }

        /// <summary>
        /// Counts the occurrences of a second string within this instance.
        /// </summary>
        /// <param name="source">The source string that should be examined.</param>
        /// <param name="occurrence">The second string that should be counted.</param>
        /// <param name="ignoreCase">true if the case should be ignored; otherwise false.</param>
        /// <returns>The number of occurrences of the second string within this instance.</returns>
        public static int Count(this String source, String occurrence, Boolean ignoreCase = false)
        {
            // Counts non-overlapping matches, because the search resumes after the end of each
            // hit. Example: "aaaa" with "aa" gives 2, not 3.
            int count = 0, position = 0;
            var comparison = ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
            var sourceLength = source.Length;
            var occurLength = occurrence.Length;

            // An empty search string would match at every position, so it is defined as 0
            // occurrences.
            if (occurLength == 0)
            {
                return 0;
            }

            while ((position = source.IndexOf(occurrence, position, comparison)) != -1)
            {
                position += occurLength;
                count++;

                // Stop once the position reaches the end, because IndexOf with a start index past
                // the length would throw.
                if (position >= sourceLength)
                {
                    break;
                }
            }
            return count;
        }

    }
}
