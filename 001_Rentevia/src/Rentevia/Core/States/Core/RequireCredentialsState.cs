using System;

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
    }
}
