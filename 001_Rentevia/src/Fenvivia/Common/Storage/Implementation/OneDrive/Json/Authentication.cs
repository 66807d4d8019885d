/*
 * Receives a token endpoint reply; only access_token and refresh_token are read, and either may
 * come back null.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class Authentication
    {
        [JsonProperty("access_token")]
        public string AccessToken { get; set; }

        [JsonProperty("refresh_token")]
        public string RefreshToken { get; set; }
    }
}
