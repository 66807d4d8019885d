namespace Fenvivia.Common.Storage.Implementation.OneDriveBusiness
{
    using System.Collections.Generic;

    using Newtonsoft.Json;

    /// <summary>
    /// Response object to take in the response of the authorization process.
    /// </summary>
    public class Authentication
    {
        /// <summary>
        /// the access token
        /// </summary>
        [JsonProperty("access_token")]
        public string AccessToken
        {
            get { return this.accessToken; }
            set { this.accessToken = value; }
        }

        /// <summary>
        /// the refresh token
        /// </summary>
        [JsonProperty("refresh_token")]
        public string RefreshToken
        {
            get { return this.refreshToken; }
            set { this.refreshToken = value; }
        }

        /// <summary>
        /// the access_token lifetime (in seconds). Expiration time, in seconds, of the token pair that is your access token and your refresh token
        /// </summary>
        [JsonProperty("expires_in")]
        public long ExpiresIn
        {
            get { return this.expiresIn; }
            set { this.expiresIn = value; }
        }

        /// <summary>
        /// Defines the use of the token. The only value that is supported is Bearer
        /// </summary>
        [JsonProperty("token_type")]
        public string TokenType
        {
            get { return this.tokenType; }
            set { this.tokenType = value; }
        }

        /// <summary>
        /// Identifies the principal to use for the token.
        /// </summary>
        [JsonProperty("resource")]
        public string Resource
        {
            get { return this.resource; }
            set { this.resource = value; }
        }

        /// <summary>
        /// the access_token time stamp in seconds
        /// </summary>
        [JsonProperty("not_before")]
        public long NotBefore
        {
            get { return this.notBefore; }
            set { this.notBefore = value; }
        }

        /// <summary>
        /// the access_token expiration time stamp
        /// </summary>
        [JsonProperty("expires_on")]
        public long ExpiresOn
        {
            get { return this.expiresOn; }
            set { this.expiresOn = value; }
        }

        private string accessToken;
        private string refreshToken;
        private long expiresIn;
        private string tokenType;
        private string resource;
        private long notBefore;
        private long expiresOn;
    }

    /// <summary>
    /// Object to take in the response of the generic file upload process.
    /// </summary>
    public class File
    {
        /// <summary>
        /// relative url to the file
        /// </summary>
        [JsonProperty("ServerRelativeUrl")]
        public string ServerRelativeUrl
        {
            get { return this.serverRelativeUrl; }
            set { this.serverRelativeUrl = value; }
        }

        /// <summary>
        /// name of the file
        /// </summary>
        [JsonProperty("Name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// time the file has been created
        /// </summary>
        [JsonProperty("TimeCreated")]
        public string Created
        {
            get { return this.created; }
            set { this.created = value; }
        }

        /// <summary>
        /// time the file has been modified
        /// </summary>
        [JsonProperty("TimeLastModified")]
        public string Modified
        {
            get { return this.modified; }
            set { this.modified = value; }
        }

        /// <summary>
        /// length of the file in bytes
        /// </summary>
        [JsonProperty("Length")]
        public long Length
        {
            get { return this.length; }
            set { this.length = value; }
        }
        
        private string serverRelativeUrl;
        private string name;
        private string created;
        private string modified;
        private long length;
    }

    /// <summary>
    /// Object to take in the response of the generic file list retrieval.
    /// </summary>
    public class FileListResult
    {
        /// <summary>
        /// Gets or sets the files.
        /// </summary>
        /// <value>The files.</value>
        [JsonProperty("results")]
        public List<File> Files
        {
            // Null when the reply has no "results" array.
            get { return this.files; }
            set { this.files = value; }
        }

        private List<File> files;
    }
}
