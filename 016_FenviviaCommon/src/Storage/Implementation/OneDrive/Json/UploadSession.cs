/*
 * Reads the single "uploadUrl" field from an upload session JSON response.
 */
using Newtonsoft.Json;
namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class UploadSession
    {
        [JsonProperty("uploadUrl")]
        public string UploadUrl { get; set; }
    }
}
