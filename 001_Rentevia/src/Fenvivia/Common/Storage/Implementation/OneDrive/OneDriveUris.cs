namespace Fenvivia.Common.Storage.Implementation.OneDrive
{
    /// <summary>
    /// Sign-in addresses of personal OneDrive accounts.
    /// </summary>
    public static class OneDriveUris
    {
        public const string TokenEndpoint = "https://login.live.com/oauth20_token.srf";

        /// <summary>
        /// Formatted with client id, scope and redirect address.
        /// </summary>
        public const string AuthorizeEndpoint = "https://login.live.com/oauth20_authorize.srf?client_id={0}&scope={1}&response_type=code&redirect_uri={2}";
    }

    /// <summary>
    /// Sign-in addresses of OneDrive for Business accounts.
    /// </summary>
    public static class OneDriveBusinessUris
    {
        public const string TokenEndpoint = "https://login.microsoftonline.com/common/oauth2/token";

        /// <summary>
        /// Formatted with client id and redirect address; the first code is for the discovery
        /// service.
        /// </summary>
        public const string AuthorizeEndpoint = "https://login.microsoftonline.com/common/oauth2/authorize?client_id={0}&scope=https://api.office.com/discovery/v2.0/me/services&response_type=code&client_secret=&redirect_uri={1}&resource=https%3A%2F%2Fapi.office.com%2Fdiscovery%2F";

        /// <summary>
        /// Cut from the discovered service address to get the tenant address.
        /// </summary>
        public const string TenantUriSuffix = "/_api/v2.0";
    }

    /// <summary>
    /// The discovery service that tells a business account's file service address.
    /// </summary>
    public static class EndpointDiscoveryUris
    {
        public static string GetSchemaListUri()
        {
            return "https://api.office.com/discovery/";
        }

        public static string GetCapabilitiesUri()
        {
            return "https://api.office.com/discovery/v2.0/me/services";
        }
    }

    /// <summary>
    /// The service address of personal accounts is not given in the source.
    /// </summary>
    public static class OneDriveConstants
    {
        public const string ApiBaseUrl = "";
    }

    /// <summary>
    /// Names and values in the sign-in redirect.
    /// </summary>
    public static class OAuth2Parameters
    {
        public const string OAuth2RedirectUri = "https://login.live.com/oauth20_desktop.srf";

        /// <summary>
        /// The redirect carries the authorization code under this name.
        /// </summary>
        public const string AccessToken = "code";
        public const string Error = "error";
        public const string ErrorDescription = "error_description";
        public const string AccessDenied = "access_denied";
        public const string UserCancellationErrorDesc = "cancelled the authentication flow";
    }

    /// <summary>
    /// Form field names of the token requests.
    /// </summary>
    public static class AuthParameters
    {
        public const string ClientId = "client_id";
        public const string ClientSecret = "client_secret";
        public const string RefreshToken = "refresh_token";
        public const string GrantType = "grant_type";
        public const string Code = "code";
        public const string Redirect = "redirect_uri";
        public const string AuthorizationCode = "authorization_code";
        public const string Resource = "resource";
    }
}
