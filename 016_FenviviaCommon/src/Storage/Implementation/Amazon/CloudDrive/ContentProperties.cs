namespace Fenvivia.Common.Storage.Implementation.Amazon.CloudDrive {
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Represents the ContentProperties class
    /// </summary>
    public class ContentProperties {
        
        /// <summary>
        /// Size
        /// </summary>
        private long size;
        
        /// <summary>
        /// Initializes a new instance of the ContentProperties class.
        /// </summary>
        public ContentProperties() {
        }
        
        /// <summary>
        /// Gets or sets the Size
        /// </summary>
        [JsonProperty("size")]
        public long Size {
            // Stays at zero when "size" is missing, which cannot be told apart from a real empty
            // file.
            get {
                return this.size;
            }
            set {
                this.size = value;
            }
        }
    }
}
