/*
 * Supplies the default client factory: each Create call builds a new HttpClient from the given
 * ETag cache and offline flag.
 */
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.Http
{
    public class HttpClientFactoryImpl : AbstractHttpClientFactory
    {
        [NotNull]
        public override IHttpClient Create([CanBeNull] IETagCache eTagCache = null, bool runOffline = false)
        {
            var result = new HttpClient(eTagCache, runOffline);
            return result;
        }
    }
}
