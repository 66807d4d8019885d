/*
 * Describes one drive read from JSON: id, name, owner and creator identities, quota, web URL and
 * drive type. The authenticator filters and labels drives by WebUrl and DriveType, while the
 * operator reads Quota and the identities for account info.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Implementation.Microsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class Drive
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("owner")]
        public IdentitySet Owner { get; set; }

        [JsonProperty("createdBy")]
        public IdentitySet CreatedBy { get; set; }

        [JsonProperty("quota")]
        public Quota Quota { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("driveType")]
        public DriveType DriveType { get; set; }

        [JsonProperty("webUrl")]
        public string WebUrl { get; set; }
    }
}
