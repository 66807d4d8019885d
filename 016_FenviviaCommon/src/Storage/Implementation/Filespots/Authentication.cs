using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.Filespots
{
    /// <summary>
    /// Authentication answer as sent by the API server.
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// Access token.
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        /// <summary>
        /// Refresh token.
        /// </summary>
        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }

        /// <summary>
        /// Time in which the access token will be expired.
        /// </summary>
        [JsonProperty("expires_in")]
        public long ExpiresIn { get; set; }

        /// <summary>
        /// Token type.
        /// </summary>
        [JsonProperty("token_type")]
        public string TokenType { get; set; }
    }
}
