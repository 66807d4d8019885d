using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.Serialization;

namespace Fenvivia.Common.Helpers
{
    /// <summary>
    /// Short texts of collections for the log.
    /// </summary>
    public static class StringHelpers
    {
        /// <summary>
        /// How many characters of each item the log shows.
        /// </summary>
        public const int FirstCharacters = 8;

        /// <summary>
        /// Joins the first characters of each item, e.g. the start of each id.
        /// </summary>
        public static string CreateStringFromCollectionTakingFirstCharacters(List<string> items, string separator)
        {
            return string.Join(separator, items.Select(item => item == null || item.Length <= FirstCharacters ? item : item.Substring(0, FirstCharacters)));
        }

        /// <summary>
        /// The object as JSON, written by the common library's JSON parser.
        /// </summary>
        public static string ToJsonStringWithJsonObjectFromSecCommon(this object value)
        {
            return JsonParser.Instance.WriteAsString(value);
        }
    }
}
