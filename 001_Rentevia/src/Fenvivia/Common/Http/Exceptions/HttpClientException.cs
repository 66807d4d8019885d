/*
 * Base exception for HTTP client failures, with constructors for no message, a message, or a
 * wrapped exception.
 */
using System;
using System.Security.Authentication;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals a HttpClient related exception.
    /// </summary>
    public class HttpClientException : Exception
    {
        public HttpClientException()
        {

        }

        public HttpClientException(String message)
            : base(message)
        {

        }

        /// <summary>
        /// Reuses the inner exception's message, so a null argument throws NullReferenceException.
        /// </summary>
        public HttpClientException(Exception innerException)
            : base(innerException.Message, innerException)
        {

        }
    }
}
