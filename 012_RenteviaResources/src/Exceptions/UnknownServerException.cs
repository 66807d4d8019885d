namespace Rentevia.Resources.Exceptions
{
    /// <summary>
    /// Exception handling for unknown server errors
    /// </summary>
    public class UnknownServerException : ApiException
    {
        #region fields

        private string method;
        /// <summary>
        /// Contains the method of the request
        /// </summary>
        public string Method
        {
            get
            {
                return method;
            }
            set
            {
                method = value;
            }
        }

        private string resource;
        /// <summary>
        /// Contains the resource path of the request
        /// </summary>
        public string Resource
        {
            get
            {
                return resource;
            }
            set
            {
                resource = value;
            }
        }

        /// <summary>
        /// Stored as text exactly as passed; nothing here parses or checks it.
        /// </summary>
        private string statusCode;
        /// <summary>
        /// Contains the status code of the response if we got a response
        /// </summary>
        public string StatusCode
        {
            get
            {
                return statusCode;
            }
            set
            {
                statusCode = value;
            }
        }

        /// <summary>
        /// Raw response body as passed in. Message never includes it, so logs must read it from
        /// here.
        /// </summary>
        private string content;
        /// <summary>
        /// Contains the content of the response if we got a response
        /// </summary>
        public string Content
        {
            get
            {
                return content;
            }
            set
            {
                content = value;
            }
        }
        #endregion

        #region UnknownServerException (getName, resource, statusCode, content)
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="getName">
        /// Contains the method of the request
        /// </param>
        /// <param name="resource">
        /// Contains the resource path of the request
        /// </param>
        /// <param name="statusCode">
        /// Contains the status code of the response if we got a response
        /// </param>
        /// <param name="content">
        /// Contains the content of the response if we got a response
        /// </param>
        public UnknownServerException(string getName, string resource, string statusCode, string content): base()
        {
            // The getName argument becomes Method.
            this.Method = getName;
            this.Resource = resource;
            this.StatusCode = statusCode;
            this.Content = content;
        }
        #endregion

        /// <summary>
        /// Always the generic Error.UnkownServerError text. Method, Resource, StatusCode and
        /// Content are left out of it and must be read from the properties.
        /// </summary>
        public override string Message
        {
            get
            {
                return Error.UnkownServerError;
            }
        }
    }
}
