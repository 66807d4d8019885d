/*
 * Result type that carries only a local key file path, set once in the constructor. The type
 * itself tells callers which outcome occurred.
 */
namespace Rentevia.Core.Authentication
{
    using Fenvivia.Common.Logging;
    using System.Diagnostics;
    using Fenvivia.Common.Extensions;

    public class RenteviaLocalRetryAuthenticationResult : AuthenticationResult
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string localKeyFilePath;

        public RenteviaLocalRetryAuthenticationResult(string localKeyFilePath)
        {
            this.localKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// Read-only, with no setter, so the path cannot change after construction.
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
