using System.Collections.Generic;

namespace Fenvivia.Common.Http
{
    /// <summary>
    /// Replies stored by URL with their ETag, so a later request can ask the server whether they
    /// are still current.
    /// </summary>
    public interface IETagCache
    {
        void CacheResource(string uri, string etag, string content, Dictionary<string, string> headers);

        void Invalidate();

        bool TryGetEtag(string uri, out string etag);

        bool TryGetResource(string uri, out EtagCacheEntry etagCacheEntry);
    }
}
