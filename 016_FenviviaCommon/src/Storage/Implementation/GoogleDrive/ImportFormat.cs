/*
 * Newtonsoft.Json model pairing one source string with an array of target strings, bound to their
 * lowercase JSON keys.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class ImportFormat
    {
        [JsonProperty("source")]
        public string Source
        {
            get;
            set;
        }

        [JsonProperty("targets")]
        public string[] Targets
        {
            get;
            set;
        }
    }
}
