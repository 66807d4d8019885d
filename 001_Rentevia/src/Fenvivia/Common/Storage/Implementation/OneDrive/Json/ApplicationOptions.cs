/*
 * Maps a JSON object's id and displayName keys onto string properties for Newtonsoft.Json.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class ApplicationOptions
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }
    }
}
