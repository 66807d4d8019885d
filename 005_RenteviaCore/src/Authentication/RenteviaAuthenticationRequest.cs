/*
 * Adds no members to AuthenticationRequest, so callers can tell it apart only by its type.
 */
namespace Rentevia.Core.Authentication
{
    public class RenteviaAuthenticationRequest : AuthenticationRequest
    {
    }
}
