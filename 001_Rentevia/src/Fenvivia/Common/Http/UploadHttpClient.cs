namespace Fenvivia.Common.Http
{
    /// <summary>
    /// This HttpClient disables caching of etags which is required for some special upload calls.
    /// </summary>
    public class UploadHttpClient : HttpClient
    {
        /// <summary>
        /// Passing false turns off etag handling for requests sent through this client.
        /// </summary>
        public UploadHttpClient(IETagCache etagCache = null) : base(etagCache, false)
        {
        }
    }
}
