/*
 * One page of a Google Drive v3 file listing; Files defaults to empty, and NextPageToken stays
 * null when no further page exists.
 */
using Newtonsoft.Json;
using System;

namespace Rentevia.Common.Storage.Implementation.GoogleDrive
{
    public class FileListV3
    {
        [JsonProperty("files")]
        public FileV3[] Files { get; set; } = Array.Empty<FileV3>();

        [JsonProperty("nextPageToken")]
        public string NextPageToken { get; set; } = null;
    }
}
