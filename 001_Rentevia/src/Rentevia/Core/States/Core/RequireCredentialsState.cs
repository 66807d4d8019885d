using System;
using Rentevia.Core.Authentication;

namespace Rentevia.Core.States.Core
{
    public class RequireCredentialsState : RenteviaCoreState
    {
        private readonly string _localKeyfilePath;
        private readonly Exception _exception;

        public RequireCredentialsState() : base(CoreState.RequireCredentials) { }
        /// <summary>
        /// Keeps the local keyfile path and the error that forced asking for credentials again;
        /// either may be null.
        /// </summary>
        public RequireCredentialsState(string localKeyfilePath, Exception exception) : base(CoreState.RequireCredentials)
        {
            _localKeyfilePath = localKeyfilePath;
            _exception = exception;
        }

        public string LocalKeyfilePath { get { return _localKeyfilePath; } }
        public Exception Exception { get { return _exception; } }

        /// <summary>
        /// The error to show: for the key file when there is one, else for the key server.
        /// </summary>
        public AuthenticationError ErrorReason
        {
            get
            {
                if (_exception == null)
                {
                    return null;
                }
                return _localKeyfilePath != null ? new RenteviaLocalAuthenticationError(_localKeyfilePath, _exception) : (AuthenticationError)new RenteviaAuthenticationError(_exception);
            }
        }

        /// <summary>
        /// The credentials to ask for: the passphrase of the key file when there is one, else a
        /// key server sign-in.
        /// </summary>
        public AuthenticationRequest Request
        {
            get
            {
                return _localKeyfilePath != null ? new RenteviaLocalAuthenticationRequest(_localKeyfilePath) : (AuthenticationRequest)new RenteviaAuthenticationRequest();
            }
        }
    }
}
