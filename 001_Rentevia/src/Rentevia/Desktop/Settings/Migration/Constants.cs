using Rentevia.Core.KeyServer;

namespace Rentevia.Core
{
    /// <summary>
    /// Names the settings migrations read: the key server settings' store id and the key server's
    /// API endpoint that cached responses came from.
    /// </summary>
    public static class Constants
    {
        public const string KeyServerSettingsIdentifier = "KeyServerSettings";

        public static string ApiEndpoint => ApplicationServer.Current.ApiUrl;
    }
}
