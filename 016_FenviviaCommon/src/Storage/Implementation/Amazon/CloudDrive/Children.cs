namespace Fenvivia.Common.Storage.Implementation.Amazon.CloudDrive {
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Represents a Children result of CloudDrive
    /// </summary>
    public class Children {
        
        /// <summary>
        /// Count
        /// </summary>
        private int count;
        
        /// <summary>
        /// NextToken
        /// </summary>
        private string nextToken;
        
        /// <summary>
        /// Data
        /// </summary>
        private Resource[] data;
        
        /// <summary>
        /// Initializes a new instance of the Children class.
        /// </summary>
        public Children() {
        }
        
        /// <summary>
        /// Gets or sets the Count
        /// </summary>
        [JsonProperty("count")]
        public int Count {
            // A missing "count" in the JSON leaves this at zero, so zero does not by itself prove
            // an empty page.
            get {
                return this.count;
            }
            set {
                this.count = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the NextToken
        /// </summary>
        [JsonProperty("nextToken")]
        public string NextToken {
            // Null when the JSON has no "nextToken"; only a non-null value means another page can
            // be requested.
            get {
                return this.nextToken;
            }
            set {
                this.nextToken = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Data
        /// </summary>
        [JsonProperty("data")]
        public Resource[] Data {
            // Null when "data" is absent, so callers must check before looping even when Count is
            // zero.
            get {
                return this.data;
            }
            set {
                this.data = value;
            }
        }
    }
}
