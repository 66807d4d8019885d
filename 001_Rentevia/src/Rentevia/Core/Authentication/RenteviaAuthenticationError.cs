using System;

namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an <see cref="AuthenticationError"/> which results from the o1 authentication process.
    /// </summary>
    public class RenteviaAuthenticationError : AuthenticationError
    {
        /// <summary>
        /// Initializes an o1 authentication error instance.
        /// </summary>
        /// <param name="exception">An exception that caused the authentication error.</param>
        public RenteviaAuthenticationError(Exception exception) : base(exception)
        {
        }
    }
}
