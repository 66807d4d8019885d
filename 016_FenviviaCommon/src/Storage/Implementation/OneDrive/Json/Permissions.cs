/*
 * Maps one OneDrive permission JSON object: its ID, the array of granted roles and an optional
 * sharing link.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class Permissions
    {
        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("roles")]
        public string[] Roles { get; set; }

        [JsonProperty("link")]
        public LinkOptions Link { get; set; }
    }
}
