/*
 * Newtonsoft.Json model for the labels object of a Drive file. GetChildrenInfo reads Hidden to set
 * the Hidden attribute and Trashed to drop entries. Keys absent from the JSON leave these flags
 * false.
 */
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
    public class Labels
    {
        [JsonProperty("starred")]
        public bool Starred
        {
            get;
            set;
        }

        [JsonProperty("hidden")]
        public bool Hidden
        {
            get;
            set;
        }

        [JsonProperty("trashed")]
        public bool Trashed
        {
            get;
            set;
        }

        [JsonProperty("restricted")]
        public bool Restricted
        {
            get;
            set;
        }

        [JsonProperty("viewed")]
        public bool Viewed
        {
            get;
            set;
        }
    }
}
