namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents an authentication result which is used for o1 authentication retry.
    /// Rentevia will retry the offline authentication process.
    /// </summary>
    public class RenteviaRetryOfflineAuthenticationResult : AuthenticationResult
    {
    }
}
