namespace Fenvivia.Common.Storage.Implementation.Amazon.CloudDrive {
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Represents the QuotaInfo class
    /// </summary>
    public class QuotaInfo {
        
        /// <summary>
        /// Quota
        /// </summary>
        private long quota;
        
        /// <summary>
        /// LastCalculated
        /// </summary>
        private string lastCalculated;
        
        /// <summary>
        /// Available
        /// </summary>
        private long available;
        
        /// <summary>
        /// Initializes a new instance of the QuotaInfo class.
        /// </summary>
        public QuotaInfo() {
        }
        
        /// <summary>
        /// Gets or sets the Quota
        /// </summary>
        [JsonProperty("quota")]
        public long Quota {
            // Zero when "quota" is absent, so a zero quota may mean the figure was simply not
            // sent.
            get {
                return this.quota;
            }
            set {
                this.quota = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the LastCalculated
        /// </summary>
        [JsonProperty("lastCalculated")]
        public string LastCalculated {
            // Held as text, not DateTime, so no date parsing happens on read; the format is
            // whatever the service sends.
            get {
                return this.lastCalculated;
            }
            set {
                this.lastCalculated = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Available
        /// </summary>
        [JsonProperty("available")]
        public long Available {
            // Zero when "available" is missing; it is read as sent and not derived from Quota
            // here.
            get {
                return this.available;
            }
            set {
                this.available = value;
            }
        }
    }
}
