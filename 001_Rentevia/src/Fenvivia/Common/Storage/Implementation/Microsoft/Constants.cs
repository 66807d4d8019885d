using System;

namespace Fenvivia.Common.Storage.Implementation.Microsoft
{
    /// <summary>
    /// Values of the Microsoft Graph sign-in and API. The source gives no Graph service addresses
    /// and no redirect address: those stay empty, and a sign-in then ends in an authentication
    /// error.
    /// </summary>
    public static class Constants
    {
        public const string AuthorizationSchemeBearer = "Bearer ";
        public const string ContentTypeJsonUtf8 = "application/json; charset=utf-8";
        public const string ScopeAnonymous = "anonymous";

        /// <summary>
        /// A sign-in page on this host means the account lives in the German cloud.
        /// </summary>
        public const string DefaultRedirectUri = "login.microsoftonline.de";

        /// <summary>
        /// Stands for the root until an item id is known.
        /// </summary>
        public const string RootIdPlaceholder = "/";

        public const string RedirectUri = "";
        public const string GraphRestEndpointUrl = "";
        public const string GraphRestIncompatibleEndpointUrl = "";
        public const string GraphOauthFormatUrl = "";
        public const string GraphOauthFormatUrlIncompatible = "";
        public static readonly Uri GraphTokenUriUri = null;
        public static readonly Uri GraphTokenUrlIncompatibleUri = null;
    }
}
