namespace Fenvivia.Common.Storage.Exceptions
{
    /// <summary>
    /// Why a sign-in failed.
    /// </summary>
    public enum EventMessageState
    {
        AuthenticationFailed,
        NoAuthorizationCodeReceived
    }
}
