/*
 * Model of a Google Drive drive listing; Drives starts as an empty array, so a response without
 * that key leaves it empty rather than null.
 */
using Newtonsoft.Json;
using System;

namespace Rentevia.Common.Storage.Implementation.GoogleDrive
{
    public class DriveList
    {
        [JsonProperty("kind")]
        public string Kind { get; set; }

        [JsonProperty("drives")]
        public Drive[] Drives { get; set; } = Array.Empty<Drive>();
    }
}
