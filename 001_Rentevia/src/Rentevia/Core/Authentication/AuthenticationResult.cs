namespace Rentevia.Core.Authentication
{
    /// <summary>
    /// Represents a base class for results from the authentication process.
    /// Inherited classes can carry authentication data like credentials.
    /// </summary>
    public abstract class AuthenticationResult
    {
    }
}
