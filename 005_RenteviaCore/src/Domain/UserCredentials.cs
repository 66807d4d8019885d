using System.Diagnostics;
using Fenvivia.Common.Cryptography;

namespace Rentevia.Core.Domain
{
    /// <summary>
    /// Each constructor fills only one login path: tokens, a passphrase key with a key file, a key
    /// file passphrase, or a failure; fields that path does not set stay null or false.
    /// </summary>
    public class UserCredentials
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly IAesKey _passphraseKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly string _accessToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly string _refreshToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly bool _tryOffline;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly string _localKeyFilePassphrase;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly string _localKeyFilePath;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly System.Exception _exception;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        readonly string _clientState;

        /// <summary>
        /// Token-based login; tryOffline lets the caller try without the server.
        /// </summary>
        public UserCredentials(IAesKey passphraseKey, string accessToken, string refreshToken, string clientState = null, bool tryOffline = false)
        {
            _passphraseKey = passphraseKey;
            _accessToken = accessToken;
            _refreshToken = refreshToken;
            _tryOffline = tryOffline;
            _clientState = clientState;
        }

        /// <summary>
        /// Key-file login where the key is already derived from the passphrase.
        /// </summary>
        public UserCredentials(IAesKey passphraseKey, string localKeyFilePath)
        {
            _passphraseKey = passphraseKey;
            _localKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// Key-file login where the raw passphrase is still to be turned into a key.
        /// </summary>
        public UserCredentials(string localKeyFilePassphrase, string localKeyFilePath)
        {
            _localKeyFilePassphrase = localKeyFilePassphrase;
            _localKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserCredentials"/> class.
        /// with an exception and optional the local key file path
        /// </summary>
        /// <param name="localKeyFilePath">The local key file path.</param>
        /// <param name="exception">The exception.</param>
        /// <param name="tryOffline">if set to <c>true</c> [try offline].</param>
        public UserCredentials(string localKeyFilePath, System.Exception exception, bool tryOffline = false)
        {
            // Carries a login failure to the caller instead of throwing; PassphraseKey and the
            // tokens are null.
            _localKeyFilePath = localKeyFilePath;
            _exception = exception;
            _tryOffline = tryOffline;
        }

        /// <summary>
        /// Gets the passphrase key.
        /// </summary>
        /// <value>
        /// The passphrase key.
        /// </value>
        public IAesKey PassphraseKey
        {
            get { return _passphraseKey; }
        }

        /// <summary>
        /// Gets the access token.
        /// </summary>
        /// <value>
        /// The access token.
        /// </value>
        public string AccessToken
        {
            get { return _accessToken; }
        }

        /// <summary>
        /// Gets the refresh token.
        /// </summary>
        /// <value>
        /// The refresh token.
        /// </value>
        public string RefreshToken
        {
            get { return _refreshToken; }
        }

        /// <summary>
        /// Gets the try offline.
        /// </summary>
        /// <value>
        /// The try offline.
        /// </value>
        public bool TryOffline
        {
            get { return _tryOffline; }
        }

        /// <summary>
        /// Gets the local key file passphrase.
        /// </summary>
        /// <value>
        /// The local key file passphrase.
        /// </value>
        public string LocalKeyFilePassphrase
        {
            get { return _localKeyFilePassphrase; }
        }

        /// <summary>
        /// Gets the local key file path.
        /// </summary>
        /// <value>
        /// The local key file path.
        /// </value>
        public string LocalKeyFilePath
        {
            get { return _localKeyFilePath; }
        }

        /// <summary>
        /// Gets the exception.
        /// </summary>
        /// <value>
        /// The exception.
        /// </value>
        public System.Exception Exception
        {
            get { return _exception; }
        }

        /// <summary>
        /// Gets the ClientState.
        /// </summary>
        /// <value>The client state.</value>
        public string ClientState
        {
            get { return _clientState; }
        }
    }
}
