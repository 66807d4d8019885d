/*
 * Keeps an in-memory map from URI to ETag entry (tag, content string, headers) and passes the
 * whole map to a callback after every write or clear. The constructor supplies both the map and
 * the callback, so a caller can seed the cache with earlier entries. The callback then receives
 * the live dictionary whenever CacheResource or Invalidate changes it. Lookups never fire the
 * callback.
 */
using System;
using System.Collections.Generic;
using Fenvivia.Common.Http;
using Fenvivia.Common.Log;
using Fenvivia.Common.Serializer;

namespace Rentevia.Core.KeyServer.Api
{
    internal class SecEtagCache : IETagCache
    {
        private readonly Action<Dictionary<string, EtagCacheEntry>> _onEtagCacheChanged;
        private readonly Dictionary<string, EtagCacheEntry> _entries;

        public SecEtagCache(Action<Dictionary<string, EtagCacheEntry>> onEtagCacheChanged, Dictionary<string, EtagCacheEntry> entries)
        {
            _onEtagCacheChanged = onEtagCacheChanged;
            // A null seed starts an empty cache. A non-null seed is used directly, so later writes
            // also change the caller's dictionary.
            _entries = entries ?? new Dictionary<string, EtagCacheEntry>();
        }

        public void CacheResource(string uri, string etag, string contentString, Dictionary<string, string> headers)
        {
            // A response without an ETag, body or headers is ignored: nothing is stored, no
            // callback fires, and any older entry for the URI stays.
            if (etag == null || contentString == null || headers == null)
            {
                return;
            }

            _entries[uri] = new EtagCacheEntry(etag, contentString, headers);

            // The callback gets the live dictionary itself, not a copy.
            _onEtagCacheChanged(_entries);
        }

        public void Invalidate()
        {
            _entries.Clear();

            _onEtagCacheChanged(_entries);
        }

        public bool TryGetEtag(string uri, out string etag)
        {
            EtagCacheEntry entry;

            if (_entries.TryGetValue(uri, out entry))
            {
                etag = entry.Etag;

                // A seeded entry may have no tag; it then counts as a miss even though the URI is
                // present.
                return etag != null;
            }

            etag = null;

            return false;
        }

        public bool TryGetResource(string uri, out EtagCacheEntry resource)
        {
            EtagCacheEntry entry;

            if (_entries.TryGetValue(uri, out entry))
            {
                resource = entry;

                // A seeded null value for the URI is reported as a miss.
                return resource != null;
            }

            resource = null;

            return false;
        }
    }
}
