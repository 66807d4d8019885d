namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication result which is used for local authentication retry.
    /// Rentevia will retry the local authentication process.
    /// </summary>
    public class RenteviaLocalRetryAuthenticationResult : AuthenticationResult
    {
        /// <summary>
        /// Only the key file path is carried and no passphrase, so the retry itself exposes nothing
        /// secret.
        /// </summary>
        private readonly string localKeyFilePath;

        /// <summary>
        /// Initializes a Rentevia local authentication result instance.
        /// </summary>
        /// <param name="localKeyFilePath">The file path of the private key to decrypt for the local authentication.</param>
        public RenteviaLocalRetryAuthenticationResult(string localKeyFilePath)
        {
            // Stored as given; the handler uses it to decide which key file to retry unlocking.
            this.localKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// The file path of the private key to decrypt for the local authentication.
        /// </summary>
        public string LocalKeyFilePath => localKeyFilePath;
    }
}
