using Fenvivia.Common.Logging;

namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication result which results from the o1 authentication process.
    /// This result contains data necessary for further progress, e.g. credentials.
    /// </summary>
    public class RenteviaAuthenticationResult : AuthenticationResult
    {
        /// <summary>
        /// The three strings are kept as given, with no null or empty checks; whoever handles the
        /// result must allow for missing values.
        /// </summary>
        private readonly string passphraseKey;
        private readonly string accessToken;
        private readonly string refreshToken;
        /// <summary>
        /// Carries the offline choice with the credentials, so the handler need not ask again when
        /// the server cannot be reached.
        /// </summary>
        private readonly bool tryOffline;

        /// <summary>
        /// Initializes a RenteviaAuthenticationResult instance.
        /// </summary>
        /// <param name="accessToken">The access token that was provided by the o1 API.</param>
        /// <param name="refreshToken">The refresh token that was provided by the o1 API.</param>
        /// <param name="passphraseKey">The passphrase key used to decrypt the private key.</param>
        /// <param name="tryOffline">Whether Rentevia should switch to offline mode if the connection to the server can not be established.</param>
        public RenteviaAuthenticationResult(string accessToken, string refreshToken, string passphraseKey, bool tryOffline)
        {
            // Values are only stored here; the Sensitive marks on the properties keep the tokens
            // and the passphrase key out of the logs.
            this.accessToken = accessToken;
            this.refreshToken = refreshToken;
            this.passphraseKey = passphraseKey;
            this.tryOffline = tryOffline;
        }

        /// <summary>
        /// The passphrase key used to decrypt the private key.
        /// </summary>
        [Sensitive]
        public string PassphraseKey => passphraseKey;

        /// <summary>
        /// The access token that was provided by the o1 API.
        /// </summary>
        [Sensitive]
        public string AccessToken => accessToken;

        /// <summary>
        /// The refresh token that was provided by the o1 API.
        /// </summary>
        [Sensitive]
        public string RefreshToken => refreshToken;

        /// <summary>
        /// Whether Rentevia should switch to offline mode if the connection to the server can not be established.
        /// </summary>
        public bool TryOffline => tryOffline;
    }
}
