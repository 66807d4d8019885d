/*
 * Maps a drive quota JSON object onto three long values: the total, used and remaining space
 * reported by the service.
 */
using Newtonsoft.Json;
namespace Fenvivia.Common.Storage.Implementation.OneDrive.Json
{
    public class Quota
    {
        [JsonProperty("total")]
        public long Total { get; set; }

        [JsonProperty("used")]
        public long Used { get; set; }

        [JsonProperty("remaining")]
        public long Remaining { get; set; }
    }
}
