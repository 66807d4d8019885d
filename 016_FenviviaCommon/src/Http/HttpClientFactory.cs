namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Static facade that forwards to Implementation, which must be assigned at start.
    /// </summary>
    public static class HttpClientFactory
    {
        public static AbstractHttpClientFactory Implementation { get; set; }

        public static IHttpClient Create(IETagCache etagCache = null, bool runOffline = false)
        {
            return Implementation.Create(etagCache, runOffline);
        }
    }

    /// <summary>
    /// Static facade that forwards to Implementation, which must be assigned at start.
    /// </summary>
    public static class UploadHttpClientFactory
    {
        public static AbstractUploadHttpClientFactory Implementation { get; set; }

        public static IHttpClient Create(IETagCache etagCache = null)
        {
            return Implementation.Create(etagCache);
        }
    }
}
