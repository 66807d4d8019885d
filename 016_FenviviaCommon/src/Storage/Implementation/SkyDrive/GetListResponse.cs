/*
 * Wraps a listing reply: the "data" array becomes File objects in JSON order, null if the key is
 * absent and empty for [].
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class GetListResponse
    {
        private File[] data;


        [JsonProperty("data")]
        public File[] Data
        {
            get
            {
                return this.data;
            }
            set
            {
                this.data = value;
            }
        }
    }
}
