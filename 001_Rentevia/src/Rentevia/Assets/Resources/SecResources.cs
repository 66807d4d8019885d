namespace Rentevia.Assets.Resources
{
    /// <summary>
    /// Files the program ships beside its assembly.
    /// </summary>
    public static class SecResources
    {
        /// <summary>
        /// The answer page the local web server sends the browser once a storage account is linked.
        /// </summary>
        public static class Server
        {
            /// <summary>
            /// A format string: {0} the style sheet, {1} the icon, {2} the title, {3} the description.
            /// </summary>
            public const string Url_AuthenticationResponsePage = @"Resources\Server\AuthenticationResponse.html";

            public const string Url_AuthenticationIconSuccess = "AuthenticationSuccess.png";

            public const string Url_AuthenticationCss = "Authentication.css";
        }
    }
}
