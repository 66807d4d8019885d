/*
 * Key-only cache built on the key/value cache, storing a placeholder flag per key so only the
 * presence of a key matters.
 */
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Cache
{
    using Rentevia.Core.Annotations;
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Simple cache with key only
    /// </summary>
    public class KeyCache : KeyValueCache<bool>
    {
        [Obsolete("Use CacheFactory instead")]
        internal KeyCache([NotNull] CacheConfiguration configuration, List<Dictionary<string, bool>> items, [CanBeNull] Log log = null)
            : base(configuration, items, log)
        {
        }

        public void AddOrUpdate(string key)
        {
            // The stored flag is always false, so read presence with the inherited Contains or
            // TryGetValue's return value, not the flag.
            AddOrUpdate(key, false);
        }

        public void AddOrUpdate(CacheKey key)
        {
            AddOrUpdate(key, false);
        }
    }
}
