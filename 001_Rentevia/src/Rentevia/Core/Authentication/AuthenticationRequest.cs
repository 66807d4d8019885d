namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication request base class.
    /// Inherited classes will define what kind of authentication is requested.
    /// </summary>
    public abstract class AuthenticationRequest
    {
    }
}
