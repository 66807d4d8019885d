/*
 * Keeps one shared, process-wide store of entity tags together with their response content and
 * headers, keyed by URI, in a key-value cache configured as persistent and sensitive. Callers
 * reach it through Current, record a response with CacheResource, look up either the tag or the
 * full entry for a URI, and clear every entry with Invalidate.
 */
using Fenvivia.Common.Cache;
using System.Collections.Generic;

namespace Fenvivia.Common.Http
{
    /// <summary>
    /// This class offers central caching of returned eTags from HTTP responses.
    /// The internal used cache is secured and persisted.
    /// </summary>
    public class SecEtagCache : IETagCache
    {
        private readonly KeyValueCache<EtagCacheEntry> _etagCache = CacheFactory.CreateKeyValueCache<EtagCacheEntry>(new CacheConfiguration {Name = "etags", Persistent = true, Sensitive = true});

        private SecEtagCache()
        {
        }

        /// <summary>
        /// Built once during type initialization; the private constructor keeps this the only
        /// instance.
        /// </summary>
        static private readonly SecEtagCache _instance = new SecEtagCache();
        /// <summary>
        /// Offers the current instance of SecEtagCache
        /// </summary>
        public static SecEtagCache Current
        {
            get
            {
                return _instance;
            }
        }

        public void CacheResource(string uri, string etag, string content, Dictionary<string, string> headers)
        {
            // An incomplete response is skipped rather than stored, so any earlier entry for the
            // same URI stays as it was.
            if (etag == null || content == null || headers == null)
            {
                return;
            }
            _etagCache.AddOrUpdate(uri, new EtagCacheEntry(etag, content, headers));
        }

        public void Invalidate()
        {
            _etagCache.Reset();
        }

        public bool TryGetEtag(string uri, out string etag)
        {
            EtagCacheEntry etagCacheEntry;
            if (_etagCache.TryGetValue(uri, out etagCacheEntry))
            {
                etag = etagCacheEntry.Etag;
                // An entry found with a null tag still reports false.
                return etag != null;
            }
            etag = null;
            return false;
        }

        public bool TryGetResource(string uri, out EtagCacheEntry etagCacheEntry)
        {
            return _etagCache.TryGetValue(uri, out etagCacheEntry);
        }
    }
}
