/*
 * Maps a OneDrive parent reference JSON object onto three strings: the drive ID, the parent item
 * ID and its path.
 */
using Newtonsoft.Json;
namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class ParentReference
    {
        [JsonProperty("driveId")]
        public string DriveId { get; set; }

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("path")]
        public string Path { get; set; }
    }
}
