/*
 * Represents the core's current mode as an object that wraps a CoreState value, so a state can be
 * subclassed to carry extra data. RequireCredentialsState adds an optional keyfile path and the
 * exception behind the credential request.
 */
namespace Rentevia.Core.States.Core
{
    public class RenteviaCoreState
    {
        public enum CoreState
        {
            Idle,
            Busy,
            RequireCredentials,
            Session,
        }

        public RenteviaCoreState(CoreState asEnum)
        {
            this.AsEnum = asEnum;
        }

        public CoreState AsEnum { get; private set; }
    }

    public class RequireCredentialsState : RenteviaCoreState
    {
        public RequireCredentialsState()
            : base(CoreState.RequireCredentials)
        {
        }

        /// <summary>
        /// Either argument may be null. The parameterless constructor leaves both properties null,
        /// so readers must check them.
        /// </summary>
        public RequireCredentialsState(string localKeyfilePath, System.Exception exception)
            : base(CoreState.RequireCredentials)
        {
            this.LocalKeyfilePath = localKeyfilePath;
            this.Exception = exception;
        }

        public string LocalKeyfilePath { get; private set; }

        public System.Exception Exception { get; private set; }
    }
}
