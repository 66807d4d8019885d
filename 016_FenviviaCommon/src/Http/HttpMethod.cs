namespace Fenvivia.Common.Http
{
    /// <summary>
    /// The names are sent as the request method, so each one is spelled as the HTTP verb.
    /// </summary>
    public enum HttpMethod
    {
        GET,
        POST,
        PUT,
        DELETE,
        PATCH,
        COPY,
        MOVE,
        MKCOL,
        PROPFIND
    }
}
