/*
 * Carries the outcome of a successful sign-in: an access token, a refresh token, a passphrase key
 * and a flag for offline use. All four are fixed at construction and exposed through read-only
 * properties.
 */
namespace Rentevia.Core.Authentication
{
    using Fenvivia.Common.Logging;
    using System.Diagnostics;
    using Fenvivia.Common.Extensions;

    public class RenteviaAuthenticationResult : AuthenticationResult
    {
        /// <summary>
        /// Each backing field is hidden from debugger variable windows, so these secrets do not
        /// show while someone inspects the object.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string passphraseKey;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string accessToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string refreshToken;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly bool tryOffline;

        public RenteviaAuthenticationResult(string accessToken, string refreshToken, string passphraseKey, bool tryOffline)
        {
            // Values are stored exactly as given, with no null or empty checks, so any consumer
            // must handle missing tokens itself.
            this.accessToken = accessToken;
            this.refreshToken = refreshToken;

            this.passphraseKey = passphraseKey;

            this.tryOffline = tryOffline;
        }

        [Sensitive]
        public string PassphraseKey
        {
            get
            {
                return this.passphraseKey;
            }
        }

        [Sensitive]
        public string AccessToken
        {
            get
            {
                return this.accessToken;
            }
        }

        [Sensitive]
        public string RefreshToken
        {
            get
            {
                return this.refreshToken;
            }
        }

        /// <summary>
        /// Unlike the three string properties, this flag is not marked Sensitive.
        /// </summary>
        public bool TryOffline
        {
            get
            {
                return this.tryOffline;
            }
        }
    }
}
