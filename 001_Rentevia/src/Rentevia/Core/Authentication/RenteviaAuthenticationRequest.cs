namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication request which is used for the authentication process with o1.
    /// Rentevia will display an o1 login screen if this kind of authentication is requested and this request is reported.
    /// </summary>
    public class RenteviaAuthenticationRequest : AuthenticationRequest
    {
    }
}
