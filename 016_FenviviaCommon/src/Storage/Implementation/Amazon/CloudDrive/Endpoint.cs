namespace Fenvivia.Common.Storage.Implementation.Amazon.CloudDrive {
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Represents the Endpoint class
    /// </summary>
    public class Endpoint {
        
        /// <summary>
        /// CustomerExists
        /// </summary>
        private bool customerExists;
        
        /// <summary>
        /// ContentUrl
        /// </summary>
        private string contentUrl;
        
        /// <summary>
        /// MetaDataUrl
        /// </summary>
        private string metadataUrl;
        
        /// <summary>
        /// Initializes a new instance of the Endpoint class.
        /// </summary>
        public Endpoint() {
        }
        
        /// <summary>
        /// Gets or sets the CustomerExists
        /// </summary>
        [JsonProperty("customerExists")]
        public bool CustomerExists {
            // Defaults to false when "customerExists" is absent from the reply.
            get {
                return this.customerExists;
            }
            set {
                this.customerExists = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the ContentUrl
        /// </summary>
        [JsonProperty("contentUrl")]
        public string ContentUrl {
            // Kept as the raw string from the reply; null when "contentUrl" is missing, so check
            // before building a request from it.
            get {
                return this.contentUrl;
            }
            set {
                this.contentUrl = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the MetaDataUrl
        /// </summary>
        [JsonProperty("metadataUrl")]
        public string MetaDataUrl {
            // The JSON key is "metadataUrl" with a lower-case d, while the property is
            // MetaDataUrl; renaming must keep the attribute value.
            get {
                return this.metadataUrl;
            }
            set {
                this.metadataUrl = value;
            }
        }
    }
}
