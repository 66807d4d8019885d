/*
 * Adds no members, so callers can tell this result apart only by its type.
 */
namespace Rentevia.Core.Authentication
{
    public class RenteviaRetryAuthenticationResult : AuthenticationResult
    {
    }
}
