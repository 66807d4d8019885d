namespace Fenvivia.Common.ProtocolV4
{
    /// <summary>
    /// Names in the protocol with the Rentevia API.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// Header that carries the bearer token, e.g. on the analytics settings request.
        /// </summary>
        public const string HTTP_X_AUTHTOKEN_KEY = "X-AuthToken";
    }
}
