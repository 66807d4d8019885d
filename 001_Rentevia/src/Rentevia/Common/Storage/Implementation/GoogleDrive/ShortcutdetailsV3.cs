/*
 * Model of a Google Drive shortcut's details: the id, MIME type and resource key of the item the
 * shortcut points to.
 */
using Newtonsoft.Json;

namespace Rentevia.Common.Storage.Implementation.GoogleDrive
{
    public class ShortcutdetailsV3
    {
        [JsonProperty("targetId")]
        public string TargetId { get; set; }

        [JsonProperty("targetMimeType")]
        public string TargetMimeType { get; set; }
        
        [JsonProperty("targetResourceKey")]
        public string TargetResourceKey { get; set; }
    }
}
