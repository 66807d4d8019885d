namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication request which is used for the local authentication process.
    /// Rentevia will display an Rentevia unlock screen if this kind of authentication is requested and this request is reported.
    /// </summary>
    public class RenteviaLocalAuthenticationRequest : AuthenticationRequest
    {
        /// <summary>
        /// The path tells the unlock screen which private key file is being opened; it is not
        /// checked for null or existence here.
        /// </summary>
        private readonly string localKeyFilePath;

        /// <summary>
        /// Initializes an o1 local authentication request instance.
        /// </summary>
        /// <param name="localKeyFilePath">The file path of the private key to decrypt for the local authentication.</param>
        public RenteviaLocalAuthenticationRequest(string localKeyFilePath)
        {
            // The same path is expected back in the local result or the local retry result, so the
            // handler can match the reply to this request.
            this.localKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// The file path of the private key to decrypt for the local authentication.
        /// </summary>
        public string LocalKeyFilePath => localKeyFilePath;
    }
}
