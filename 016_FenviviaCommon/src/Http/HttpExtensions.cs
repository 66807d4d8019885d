using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Rentevia.Core.Annotations;
using Rentevia.Legacy.Api.Generic.Models.Http;

namespace Fenvivia.Common.Http
{
    public static class HttpExtensions
    {
        /// <summary>
        /// Generates an URL-encoding query string from the provided dictionary.
        /// </summary>
        /// <param name="parameterDictionary">URL query parameters</param>
        /// <returns>For instance, {"a":"b","c":"d"} will return "a=b&c=d".</returns>
	    [NotNull]
        public static string ToQueryString(this Dictionary<string, string> parameterDictionary)
        {
            // Keys and values are joined as given and not escaped, so "a b" stays "a b". An empty
            // dictionary yields "".
            return string.Join("&", parameterDictionary.Select(pair => pair.Key + "=" + pair.Value).ToArray());
        }
    }
}
