namespace Fenvivia.Common.Http
{
    /// <summary>
    /// The proxy logins that HttpClient tries in turn, in this order.
    /// </summary>
    internal enum ProxyAuthentication
    {
        None,
        WindowsDefault,
        CredentialStore,
        Disabled
    }
}
