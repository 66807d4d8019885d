/*
 * Requests authentication against a local key file and holds only that file's path. The path is
 * set once in the constructor and read through a get-only property.
 */
namespace Rentevia.Core.Authentication
{
    using Fenvivia.Common.Logging;
    using System.Diagnostics;
    using Fenvivia.Common.Extensions;

    public class RenteviaLocalAuthenticationRequest : AuthenticationRequest
    {
        /// <summary>
        /// The path is hidden from debugger windows, but its getter is not marked Sensitive.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]

        private readonly string localKeyFilePath;

        public RenteviaLocalAuthenticationRequest(string localKeyFilePath)
        {
            this.localKeyFilePath = localKeyFilePath;
        }

        public string LocalKeyFilePath
        {
            get
            {
                return this.localKeyFilePath;
            }
        }
    }
}
