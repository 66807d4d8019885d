using System;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals that the request is invalid. 
    /// Depending on browser/os and http this can display privacy msg or nothing.
    /// </summary>
    public class InvalidRequestException : Exception
    {
        public InvalidRequestException(string message) : base(message)
        {

        }

        /// <summary>
        /// The default message points to an endpoint that does not match the server certificate as
        /// the likely cause.
        /// </summary>
        public InvalidRequestException() : base("Request is invalid, probaly endpoint does not match server certificate.")
        {

        }
    }
}
