using Fenvivia.Common.Logging;

namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication result which results from the local authentication process.
    /// This result contains data necessary for further progress, e.g. credentials.
    /// </summary>
    public class RenteviaLocalAuthenticationResult : AuthenticationResult
    {
        /// <summary>
        /// The passphrase is held as a plain string for the life of this object; only the Sensitive
        /// mark keeps it out of the logs.
        /// </summary>
        private readonly string localKeyFilePassphrase;
        private readonly string localKeyFilePath;

        /// <summary>
        /// Initializes an o1 local authentication result instance.
        /// </summary>
        /// <param name="localKeyFilePath">The file path of the private key to decrypt for the local authentication.</param>
        /// <param name="localKeyFilePassphrase">The local key file passphrase to decrypt the private key for the local authentication.</param>
        public RenteviaLocalAuthenticationResult(string localKeyFilePassphrase, string localKeyFilePath)
        {
            this.localKeyFilePassphrase = localKeyFilePassphrase;
            // The path is not marked Sensitive, so it can appear in logs while the passphrase does
            // not.
            this.localKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// The local key file passphrase to decrypt the private key for the local authentication.
        /// </summary>
        [Sensitive]
        public string LocalKeyFilePassphrase => localKeyFilePassphrase;

        /// <summary>
        /// The file path of the private key to decrypt for the local authentication.
        /// </summary>
        public string LocalKeyFilePath => localKeyFilePath;
    }
}
