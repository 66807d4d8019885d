using System.Collections.Generic;
using System.Linq;
using System.Net;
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
            // Keys and values are URL-encoded before joining, so "a b" becomes "a+b". An empty
            // dictionary yields "".
            return string.Join("&", parameterDictionary.Select(pair => WebUtility.UrlEncode(pair.Key) + "=" + WebUtility.UrlEncode(pair.Value)).ToArray());
        }
    }
}
