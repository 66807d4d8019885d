using Newtonsoft.Json;

namespace Fenvivia.Common.Analytics.Base
{
    /// <summary>
    /// Only the JsonProperty members come from the server; UserEnabled has no mapping and keeps
    /// whatever value it is given locally.
    /// </summary>
    public class ServerAnalyticsSettings : IBaseAnalyticsSettings
    {
        /// <inheritdoc />
        public bool UserEnabled { get; set; } = default;

        /// <summary>
        /// Shows if the analytics server is enabled for this customer.
        /// </summary> 
        [JsonProperty(PropertyName = "analyticsEnabled")]
        public bool AnalyticsServerEnabled { get; set; } = default; 

        /// <summary>
        /// How many <see cref="Activity"/> are sent per analytics call. 
        /// </summary>
        [JsonProperty(PropertyName = "bulkSize")]
        public int BulkSize { get; set; } = 5;

        /// <summary>
        /// Maximum amount how many <see cref="Activity"/> can be accumulated in the waiting queue.
        /// </summary>
        [JsonProperty(PropertyName = "maxItemCount")]
        public int MaxItemCount { get; set; } = 4000;

        /// <summary>
        /// This type holds server values only and cannot be merged into, so calling this always
        /// throws.
        /// </summary>
        public void UpdateServerSettings(IBaseAnalyticsSettings settings)
        {
            throw new System.NotSupportedException();
        }
    }
}
