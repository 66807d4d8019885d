/*
 * Empty abstract base for authentication results; only derived classes can call its protected
 * constructor.
 */
namespace Rentevia.Core.Authentication
{
    public abstract class AuthenticationResult
    {
        protected AuthenticationResult()
        {
        }
    }
}
