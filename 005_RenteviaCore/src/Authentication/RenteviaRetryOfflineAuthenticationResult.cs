/*
 * Empty AuthenticationResult subclass whose only information is its own type.
 */
namespace Rentevia.Core.Authentication
{
    public class RenteviaRetryOfflineAuthenticationResult : AuthenticationResult
    {
    }
}
