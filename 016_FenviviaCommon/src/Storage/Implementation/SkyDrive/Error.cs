/*
 * Models an error body returned by the service. ErrorResponse wraps the "error" object, and Error
 * carries its code and message strings, so callers deserialize into ErrorResponse and then read
 * Error.Code and Error.Message.
 */
using Newtonsoft.Json;
// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    public class Error
    {
        private string code;

        private string message;

        [JsonProperty("code")]
        public string Code
        {
            get
            {
                return this.code;
            }
            set
            {
                this.code = value;
            }
        }

        [JsonProperty("message")]
        public string Message
        {
            get
            {
                return this.message;
            }
            set
            {
                this.message = value;
            }
        }
    }

    /// <summary>
    /// Error stays null when the body has no "error" key, so check it before reading its fields.
    /// </summary>
    public class ErrorResponse
    {
        private Error error;

        [JsonProperty("error")]
        public Error Error
        {
            get
            {
                return this.error;
            }
            set
            {
                this.error = value;
            }
        }
    }
}
