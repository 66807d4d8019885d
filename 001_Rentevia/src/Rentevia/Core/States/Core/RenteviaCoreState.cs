/*
 * Holds one CoreState value. Subclasses such as RequireCredentialsState add the data that belongs
 * to their state.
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
            Session
        }

        public RenteviaCoreState(CoreState asEnum)
        {
            AsEnum = asEnum;
        }

        public CoreState AsEnum { get; private set ; }
    }
}
