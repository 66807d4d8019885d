using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    /// <summary>
    /// The fields of the "about" reply that the operator reads.
    /// </summary>
    public class AccountInfoResponse
    {
        [JsonProperty("user")]
        public User User { get; set; }

        [JsonProperty("quotaBytesTotal")]
        public long QuotaBytesTotal { get; set; }

        [JsonProperty("quotaBytesUsed")]
        public long QuotaBytesUsed { get; set; }

        [JsonProperty("rootFolderId")]
        public string RootFolderId { get; set; }
    }

    /// <summary>
    /// JSON objects the models refer to; their fields are not read.
    /// </summary>
    public class ExportLinks
    {
    }

    public class Children
    {
    }
}
