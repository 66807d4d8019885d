/*
 * Wraps an exception as an authentication error, tagging it with a source that defaults to
 * AuthenticationErrorSource.Default.
 */
namespace Rentevia.Core.Authentication
{
    using System;

    public class RenteviaAuthenticationError : AuthenticationError
    {
        public RenteviaAuthenticationError(Exception exception, AuthenticationErrorSource authenticationErrorSource = AuthenticationErrorSource.Default)
            : base(exception, authenticationErrorSource)
        {
        }
    }
}
