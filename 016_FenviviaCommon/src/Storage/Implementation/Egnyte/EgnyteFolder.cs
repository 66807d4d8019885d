using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.Egnyte
{
    /// <summary>
    /// A file-system entry as the Egnyte API describes it; a folder lists its folders and files.
    /// </summary>
    public class EgnyteFile
    {
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("is_folder")]
        public bool IsFolder { get; set; }

        [JsonProperty("size")]
        public long Size { get; set; }

        [JsonProperty("last_modified")]
        public string LastModified { get; set; }
    }

    public class EgnyteFolder : EgnyteFile
    {
        [JsonProperty("folders")]
        public EgnyteFolder[] Folders { get; set; }

        [JsonProperty("files")]
        public EgnyteFile[] Files { get; set; }
    }
}
