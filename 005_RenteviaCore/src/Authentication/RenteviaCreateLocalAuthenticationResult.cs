/*
 * Returns the passphrase and file path of a newly created local key file. Only the passphrase is
 * hidden from the debugger and marked Sensitive.
 */
namespace Rentevia.Core.Authentication
{
    using Fenvivia.Common.Logging;
    using System.Diagnostics;

    public class RenteviaCreateLocalAuthenticationResult : AuthenticationResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string localKeyFilePassphrase;

        public RenteviaCreateLocalAuthenticationResult(string localKeyFilePassphrase, string localKeyFilePath)
        {
            this.localKeyFilePassphrase = localKeyFilePassphrase;

            this.LocalKeyFilePath = localKeyFilePath;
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
        /// Get-only auto-property, so the path cannot change once the constructor assigns it.
        /// </summary>
        public string LocalKeyFilePath { get; }
    }
}
