/*
 * Helpers that hide values before they are logged. At type initialization the class resolves a
 * keyword list from resource keys and gathers converter instances through reflection. Its
 * formatting helpers reveal little about a value: whether it is null or blank, whether a
 * collection is empty, or the last three characters of a long string.
 */
using System.Collections;
using System.Linq;
using Rentevia.Common;
using Fenvivia.Common.Logging.ObfuscationConverters;

namespace Fenvivia.Common.Logging
{
    public static class Obfuscation
    {
        /// <summary>
        /// Thirteen entries, each looked up from a resource key once, when the type is first used.
        /// </summary>
        internal static readonly string[] WhiteListedKeywords = new[]
        {
            ResourceKeyResolver.GetString(1695658295),
            ResourceKeyResolver.GetString(1695659779),
            ResourceKeyResolver.GetString(1695648231),
            ResourceKeyResolver.GetString(1695659966),
            ResourceKeyResolver.GetString(1695659978),
            ResourceKeyResolver.GetString(1695659994),
            ResourceKeyResolver.GetString(1695708984),
            ResourceKeyResolver.GetString(1695709007),
            ResourceKeyResolver.GetString(1695646809),
            ResourceKeyResolver.GetString(1695709019),
            ResourceKeyResolver.GetString(1695709046),
            ResourceKeyResolver.GetString(1695707269),
            ResourceKeyResolver.GetString(1695707273)
        };
        /// <summary>
        /// Found by reflection once, at type initialization. Converters hands out this same
        /// array instance.
        /// </summary>
        private static readonly BaseObfuscationConverter[] _converters = ReflectionUtils.GetInstancesOfType<BaseObfuscationConverter>().ToArray();

        /// <summary>
        /// Every caller receives the same array, so a change to an element is seen by all later
        /// callers.
        /// </summary>
        internal static BaseObfuscationConverter[] Converters() => _converters;

        /// <summary>
        /// Only the result of the null test goes into the formatted string, never the value itself.
        /// </summary>
        internal static string Empty(object o) => string.Format(ResourceKeyResolver.GetString(1695707288), ResourceKeyResolver.GetString(1695707313), o == null);

        internal static string Empty(string s) => string.Format(ResourceKeyResolver.GetString(1695707330), ResourceKeyResolver.GetString(1695707313), string.IsNullOrWhiteSpace(s));

        /// <summary>
        /// returns a masked version of the parameter, where only the last three characters are kept
        /// </summary>
        internal static string ShowLast3Characters(string s)
        {
            // Strings shorter than ten characters show nothing. For "abcdefghij" (ten characters)
            // the kept part is "hij", placed between two resource strings.
            if (s == null || s.Length < 10)
            {
                return Empty(s);
            }

            var anonymized = ResourceKeyResolver.GetString(1695707375) + s.Substring(s.Length - 3, 3) + ResourceKeyResolver.GetString(1695654687);
            return anonymized;
        }

        internal static string Empty(ICollection a)
        {
            if (a != null)
            {
                return Summarize(a);
            }

            // The cast to object selects the object overload; without it the call would bind back
            // to this ICollection overload.
            return Empty((object)a);
        }

        /// <summary>
        /// Only whether Count is zero goes into the output, not the number of elements or the
        /// elements themselves.
        /// </summary>
        internal static string Summarize(ICollection a) => string.Format(ResourceKeyResolver.GetString(1695707146), ResourceKeyResolver.GetString(1695707313), a.Count == 0);
    }
}
