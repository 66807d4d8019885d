namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication result which is used for o1 authentication retry.
    /// Rentevia will retry the authentication process with o1.
    /// </summary>
    public class RenteviaRetryAuthenticationResult : AuthenticationResult
    {
    }
}
