/*
 * Holds two long counts bound to the keys "quota" and "avilable". The property names differ from
 * those keys, so only the JsonProperty strings decide what is read, and a missing key yields 0.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Quota
    {
        private long quota;

        private long avilable;

        [JsonProperty("quota")]
        public long TotalQuota
        {
            get
            {
                return this.quota;
            }
            set
            {
                this.quota = value;
            }
        }

        [JsonProperty("avilable")]
        public long Available
        {
            get
            {
                return this.avilable;
            }
            set
            {
                this.avilable = value;
            }
        }
    }
}
