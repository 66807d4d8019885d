namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// Header names and values of the REST providers. Their service addresses are not given in the
    /// source and stay empty; a provider without an address cannot sign in.
    /// </summary>
    public static class Consts
    {
        public const string HttpHeaderContentAuthorization = "Authorization";
        public const string HttpBearerPreamble = "Bearer ";
        public const string HttpHeaderContentType = "Content-Type";
        public const string HttpHeaderContentTypeApplicationJson = "application/json";

        public const string UrlAuthorization = "";
        public const string UrlServers = "";
    }
}
