using System.Threading;

namespace Fenvivia.Common.Http
{
    public interface IHttpClient
    {
        HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken = default(CancellationToken));

        /// <summary>
        /// The cached reply for a GET whose URL is in the ETag cache, or null; nothing is sent.
        /// </summary>
        HttpResponse TryGetCachedResponse(HttpRequest request);
    }
}
