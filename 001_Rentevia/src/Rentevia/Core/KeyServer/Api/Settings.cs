namespace Rentevia.Core.KeyServer.Api
{
    /// <summary>
    /// Paths and form field names of the key server's OAuth endpoints.
    /// </summary>
    public static class Settings
    {
        public const string AuthorizeSubpath = "authorize";
        public const string OAuthTokenSubPath = "authentication";
        public const string UnlinkSubpath = "authentication/unlink";
        public const string GrantType = "grant_type";
        public const string RefreshToken = "refresh_token";
        public const string Password = "password";
        public const string Username = "username";
        public const string ClientId = "client_id";
        public const string ClientSecret = "client_secret";
    }
}
