/*
 * One challenge of a sign request, filled from JSON by Json.NET through the private setters; the
 * handler serializes the whole object back to JSON as the challenge string for the native call.
 */
using Newtonsoft.Json;

namespace Rentevia.UI.WPF.U2F
{
    class SignChallenge
    {
        /// <summary>
        /// The handler also passes this value separately as the origin argument.
        /// </summary>
        [JsonProperty("appId")]
        public string AppId { get; private set; }

        [JsonProperty("challenge")]
        public string Challenge { get; private set; }

        [JsonProperty("keyHandle")]
        public string KeyHandle { get; private set; }

        [JsonProperty("requestId")]
        public string RequestId { get; private set; }

        [JsonProperty("version")]
        public string Version { get; private set; }
    }
}
