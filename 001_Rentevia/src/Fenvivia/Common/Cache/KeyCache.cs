/*
 * Uses a boolean key-value cache as a set of keys: the one-argument overloads store false, so
 * callers record only that a key was added.
 */
using System.Collections.Generic;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Cache
{
    public class KeyCache : KeyValueCache<bool>
    {
        [System.Obsolete("Use CacheFactory instead")]
        internal KeyCache(CacheConfiguration cacheConfiguration, List<Dictionary<string, bool>> cache,
            Log log = null)
            : base(cacheConfiguration, cache, log)
        {
        }

        public void AddOrUpdate(string key)
        {
            // Delegates to the base keyed write with false as the value.
            AddOrUpdate(key, false);
        }

        public void AddOrUpdate(CacheKey key)
        {
            AddOrUpdate(key, false);
        }
    }
}
