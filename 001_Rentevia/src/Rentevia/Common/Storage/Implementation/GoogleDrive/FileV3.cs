/*
 * Newtonsoft.Json model of a Google Drive v3 file resource. Each field named in FIELDS maps to a
 * property here, and each capability it selects maps to a flag in Capabilities. Timestamps and
 * size stay as the strings the API sends, with no parsing.
 */
using System;
using Newtonsoft.Json;

namespace Rentevia.Common.Storage.Implementation.GoogleDrive
{
    public class FileV3
    {
        /// <summary>
        /// Partial-response field list; the slash form such as capabilities/canEdit selects a
        /// single sub-field of the capabilities object.
        /// </summary>
        public const string FIELDS = "id,name,mimeType,parents,createdTime,modifiedTime,viewedByMeTime,md5Checksum,size,shortcutDetails,trashed,capabilities/canEdit,capabilities/canDownload,capabilities/canCopy,capabilities/canMoveItemWithinDrive,capabilities/canAddChildren,capabilities/canShare,resourceKey,webContentLink";

        [JsonProperty("id")]
        public string Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("mimeType")]
        public string MimeType { get; set; }

        [JsonProperty("trashed")]
        public bool Trashed { get; set; }

        /// <summary>
        /// Starts empty, so a response without parents yields an empty array instead of null.
        /// </summary>
        [JsonProperty("parents")]
        public string[] Parents { get; set; } = Array.Empty<string>();

        [JsonProperty("createdTime")]
        public string CreatedTime { get; set; }

        [JsonProperty("modifiedTime")]
        public string ModifiedTime { get; set; }

        [JsonProperty("viewedByMeTime")]
        public string ViewedByMeTime { get; set; }

        [JsonProperty("capabilities")]
        public Capabilities Capabilities { get; set; }

        [JsonProperty("webContentLink")]
        public string WebContentLink { get; set; } = null;

        [JsonProperty("md5Checksum")]
        public string Md5Checksum { get; set; }

        /// <summary>
        /// Kept as a string because the API encodes this 64-bit number as a JSON string; callers
        /// must parse it themselves.
        /// </summary>
        [JsonProperty("size")]
        public string Size { get; set; }

        /// <summary>
        /// Stays null when the response has no shortcutDetails object, as for items that are not
        /// shortcuts.
        /// </summary>
        [JsonProperty("shortcutDetails")]
        public ShortcutdetailsV3 ShortcutDetails { get; set; } = null;

        [JsonProperty("resourceKey")]
        public string ResourceKey { get; set; }
    }
}
