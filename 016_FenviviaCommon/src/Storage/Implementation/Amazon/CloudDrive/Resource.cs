namespace Fenvivia.Common.Storage.Implementation.Amazon.CloudDrive {
    using Newtonsoft.Json;
    
    
    /// <summary>
    /// Represents the Resource class
    /// </summary>
    public class Resource {
        
        /// <summary>
        /// Id
        /// </summary>
        private string id;
        
        /// <summary>
        /// Name
        /// </summary>
        private string name;
        
        /// <summary>
        /// Kind
        /// </summary>
        private string kind;
        
        /// <summary>
        /// ModifiedDate
        /// </summary>
        private string modifiedDate;
        
        /// <summary>
        /// CreateDate
        /// </summary>
        private string createdDate;
        
        /// <summary>
        /// ContentProperties
        /// </summary>
        private ContentProperties contentProperties;
        
        /// <summary>
        /// Parents
        /// </summary>
        private string[] parents;
        
        /// <summary>
        /// Initializes a new instance of the Resource class.
        /// </summary>
        public Resource() {
        }
        
        /// <summary>
        /// Gets or sets the Id
        /// </summary>
        [JsonProperty("id")]
        public string Id {
            // Null when "id" is absent; Parents holds strings from the same service, so matching a
            // parent means comparing them with this value.
            get {
                return this.id;
            }
            set {
                this.id = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        [JsonProperty("name")]
        public string Name {
            get {
                return this.name;
            }
            set {
                this.name = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Kind
        /// </summary>
        [JsonProperty("kind")]
        public string Kind {
            // Kept as free text with no enum, so an unknown kind from the service deserializes
            // without error.
            get {
                return this.kind;
            }
            set {
                this.kind = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the ModifiedDate
        /// </summary>
        [JsonProperty("modifiedDate")]
        public string ModifiedDate {
            // Stored as the raw string, so comparing or sorting it as text only works if the
            // service uses a sortable format.
            get {
                return this.modifiedDate;
            }
            set {
                this.modifiedDate = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the CreateDate
        /// </summary>
        [JsonProperty("createdDate")]
        public string CreateDate {
            // Bound to the JSON key "createdDate" although the property is named CreateDate; the
            // attribute, not the name, decides the mapping.
            get {
                return this.createdDate;
            }
            set {
                this.createdDate = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the ContentProperties
        /// </summary>
        [JsonProperty("contentProperties")]
        public ContentProperties ContentProperties {
            // Null when "contentProperties" is absent, so reading Size needs a null check first.
            get {
                return this.contentProperties;
            }
            set {
                this.contentProperties = value;
            }
        }
        
        /// <summary>
        /// Gets or sets the Parents
        /// </summary>
        [JsonProperty("parents")]
        public string[] Parents {
            // Null when "parents" is absent; an item can carry more than one parent id, so no
            // single parent may be assumed.
            get {
                return this.parents;
            }
            set {
                this.parents = value;
            }
        }
    }
}
