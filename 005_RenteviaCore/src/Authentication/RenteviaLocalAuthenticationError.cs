/*
 * Pairs an authentication failure's exception with the local key file path involved. The path can
 * still be reassigned after construction.
 */
namespace Rentevia.Core.Authentication
{
    using System;

    public class RenteviaLocalAuthenticationError : AuthenticationError
    {
        public RenteviaLocalAuthenticationError(string localKeyFilePath, Exception exception)
            : base(exception)
        {
            this.LocalKeyFilePath = localKeyFilePath;
        }

        public string LocalKeyFilePath { get; set; }
    }
}
