/*
 * Holds one permission entry read from JSON, mapping the keys kind, etag, id, selfLink, role and
 * type onto string properties through Newtonsoft.Json attributes.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class UserPermission
    {
        [JsonProperty("kind")]
        public string Kind { get; set; }

        [JsonProperty("etag")]
        public string Etag { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("selfLink")]
        public string SelfLink { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }

        [JsonProperty("type")]
        public string Type { get; set; }
    }
}
