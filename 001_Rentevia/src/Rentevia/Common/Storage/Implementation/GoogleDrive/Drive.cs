/*
 * Newtonsoft.Json model of one entry in a Google Drive drive listing, carrying its kind, id and
 * name.
 */
using Newtonsoft.Json;

namespace Rentevia.Common.Storage.Implementation.GoogleDrive
{
    public class Drive
    {
        [JsonProperty("kind")]
        public string Kind { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }
    }
}
