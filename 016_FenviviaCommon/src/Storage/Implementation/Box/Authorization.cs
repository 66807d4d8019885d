/*
 * Model for a Box OAuth token response, filled by Json.NET from its snake_case fields.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.Box
{
    public class Authorization
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
        /// <summary>
        /// Holds the lifetime value exactly as received; no expiry moment is computed here.
        /// </summary>
        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }
        [JsonProperty("restricted_to")]
        public string[] RestrictedTo { get; set; }
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
