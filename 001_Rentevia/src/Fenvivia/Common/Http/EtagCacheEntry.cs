/*
 * Holds a cached HTTP response: its ETag, the body as text and its headers. Newtonsoft.Json
 * serializes it under the keys "etag", "contentString" and "headers".
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Fenvivia.Common.Http
{
    [JsonObject]
    public class EtagCacheEntry
    {
        private string etag;
        private string contentString;
        private Dictionary<string, string> headers;

        /// <summary>
        /// With no parameterless constructor, Newtonsoft.Json deserializes through this one,
        /// matching parameter names to the JSON keys.
        /// </summary>
        public EtagCacheEntry(string etag, string contentString, Dictionary<string, string> headers)
        {
            this.Etag = etag;
            this.ContentString = contentString;
            this.Headers = headers;
        }

        [JsonProperty("etag")]
        public string Etag
        {
            get { return this.etag; }
            set { this.etag = value; }
        }

        [JsonProperty("contentString")]
        public string ContentString
        {
            get { return this.contentString; }
            set { this.contentString = value; }
        }

        [JsonProperty("headers")]
        public Dictionary<string, string> Headers
        {
            get { return this.headers; }
            set { this.headers = value; }
        }
    }
}
