using System;

namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an error which results from the local authentication process.
    /// </summary>
    public class RenteviaLocalAuthenticationError : AuthenticationError
    {
        /// <summary>
        /// Not readonly, unlike the other classes, because the public setter lets the path be
        /// replaced after construction.
        /// </summary>
        private string localKeyFilePath;

        /// <summary>
        /// Initializes an o1 local authentication error instance.
        /// </summary>
        /// <param name="localKeyFilePath">The file path of the private key to decrypt for the local authentication.</param>
        /// <param name="exception">An exception that caused the authentication error.</param>
        public RenteviaLocalAuthenticationError(string localKeyFilePath, Exception exception) : base(exception)
        {
            // Assigned through the property setter, so any logic added to the setter also runs at
            // construction.
            this.LocalKeyFilePath = localKeyFilePath;
        }

        /// <summary>
        /// The file path of the private key to decrypt for the local authentication.
        /// </summary>
        public string LocalKeyFilePath
        {
            get => localKeyFilePath;
            set => localKeyFilePath = value;
        }
    }
}
