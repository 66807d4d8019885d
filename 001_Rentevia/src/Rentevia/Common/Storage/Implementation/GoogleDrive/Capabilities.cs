/*
 * Newtonsoft.Json model of the capabilities object of a Google Drive file, holding flags for what
 * the current user may do with that item, each mapped from its lowercase JSON key.
 */
using Newtonsoft.Json;

namespace Rentevia.Common.Storage.Implementation.GoogleDrive
{
    public class Capabilities
    {
        [JsonProperty("canAddChildren")]
        public bool CanAddChildren { get; set; }

        [JsonProperty("canCopy")]
        public bool CanCopy { get; set; }

        [JsonProperty("canMoveItemWithinDrive")]
        public bool CanMoveItemWithinDrive { get; set; }

        [JsonProperty("canEdit")]
        public bool CanEdit { get; set; }

        [JsonProperty("canShare")]
        public bool CanShare { get; set; }

        [JsonProperty("canDownload")]
        public bool CanDownload { get; set; }
    }
}
