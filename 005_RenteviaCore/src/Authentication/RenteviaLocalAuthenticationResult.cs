/*
 * Result of authenticating with a local key file. It holds the file's passphrase and path, both
 * fixed at construction and hidden from debugger windows.
 */
namespace Rentevia.Core.Authentication
{
    using Fenvivia.Common.Logging;
    using System.Diagnostics;
    using Fenvivia.Common.Extensions;

    public class RenteviaLocalAuthenticationResult : AuthenticationResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string localKeyFilePassphrase;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string localKeyFilePath;

        /// <summary>
        /// Arguments are stored without checks, so a null passphrase or path passes straight
        /// through to the getters.
        /// </summary>
        public RenteviaLocalAuthenticationResult(string localKeyFilePassphrase, string localKeyFilePath)
        {
            this.localKeyFilePassphrase = localKeyFilePassphrase;
            this.localKeyFilePath = localKeyFilePath;
        }

        [Sensitive]
        public string LocalKeyFilePassphrase
        {
            get
            {
                return this.localKeyFilePassphrase;
            }
        }

        /// <summary>
        /// Only the passphrase is marked Sensitive; this path getter is not.
        /// </summary>
        public string LocalKeyFilePath
        {
            get
            {
                return this.localKeyFilePath;
            }
        }
    }
}
