using System;
using System.Net.Sockets;

namespace Fenvivia.Common.Http.Exceptions
{
    /// <summary>
    /// Signals that the host is unknown.
    /// </summary>
    public class UnknownHostException : HttpClientException
    {
        public UnknownHostException()
        {

        }

        /// <summary>
        /// The inner exception must not be null, because the base constructor reads its Message.
        /// </summary>
        public UnknownHostException(Exception innerException)
            : base(innerException)
        {

        }
    }
}
