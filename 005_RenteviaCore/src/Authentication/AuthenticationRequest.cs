/*
 * Empty abstract base for authentication requests; only derived classes can call its protected
 * constructor.
 */
namespace Rentevia.Core.Authentication
{
    public abstract class AuthenticationRequest
    {
        protected AuthenticationRequest()
        {
        }
    }
}
