/*
 * Holds at most one value, ignoring keys, behind a lock; reads drop the value once IsExpired
 * reports it stale, and GetItems and the constructor exchange it as a list holding one dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Cache
{
    public class SingleValueCache<TValue> : Cache<TValue>
    {
        /// <summary>
        /// Null means empty; each write replaces the wrapper, so its creation time restarts.
        /// </summary>
        private CacheValue<TValue> _value;
        private readonly object _lock = new object();

        [System.Obsolete("Use CacheFactory instead")]
        internal SingleValueCache(CacheConfiguration cacheConfiguration, List<Dictionary<string, TValue>> cache,
            Log log = null) : base(cacheConfiguration, log)
        {
            // Seeds only from a list with exactly one dictionary, taking that dictionary's first
            // value whatever its key.
            if (cache != null && cache.Any() && cache.Count == 1)
            {
                _value = new CacheValue<TValue>(cache.First().Values.First());
            }
        }

        public override int Size
        {
            get
            {
                // Read without the lock and without an expiry check, so an expired value still
                // counts as 1 until a read or Cleanup clears it.
                if (_value == null)
                {
                    return 0;
                }

                return 1;
            }
        }

        public void AddOrUpdate(TValue value)
        {
            lock (_lock)
            {
                Log(() => $"[SingleValueCache] Adding value '{value}'");
                _value = new CacheValue<TValue>(value);
            }
        }

        public bool TryGetValue(out TValue value)
        {
            lock (_lock)
            {
                if (_value == null)
                {
                    value = default(TValue);
                    return false;
                }

                // Expiry is handled lazily here: the stale value is dropped and logged as an
                // expiration eviction before reporting a miss.
                if (IsExpired(_value, 1d))
                {
                    _value = null;
                    LogUpdate(() => string.Empty, CacheEvictionReason.EvictedExpiration);
                    value = default(TValue);
                    return false;
                }
                value = _value.Value;
                return true;
            }
        }

        public void Remove()
        {
            lock (_lock)
            {
                Log(() => $"[SingleValueCache] Removing value");
                _value = null;
            }
        }

        [Obsolete("Use AddOrUpdate(TValue value) instead")]
        public override void AddOrUpdate(string key, TValue value)
        {
            // The key is ignored; every key reads and writes the same single value.
            AddOrUpdate(value);
        }

        [Obsolete("Use TryGetValue(out TValue value) instead")]
        public override bool TryGetValue(string key, out TValue value)
        {
            return TryGetValue(out value);
        }

        [Obsolete("Use Remove() instead")]
        public override void Remove(string key)
        {
            Remove();
        }

        [Obsolete("Prefer a self-invalidating key selection.")]
        public override void Reset()
        {
            lock (_lock)
            {
                Log(() => $"[SingleValueCache] Removing all values");
                _value = null;
                // Unlike Remove, Reset also records a Reset eviction.
                LogUpdate(() => string.Empty, CacheEvictionReason.Reset);
            }
        }

        [Obsolete("Only used by CacheFactory")]
        public override void Cleanup()
        {
            lock (_lock)
            {
                // Clears an expired value without logging an eviction, unlike TryGetValue.
                if (_value != null && IsExpired(_value, 1d))
                {
                    _value = null;
                }
            }
        }

        [Obsolete("Only used by CacheFactory")]
        public override List<Dictionary<string, object>> GetItems()
        {
            lock (_lock)
            {
                var list = new List<Dictionary<string, object>>();
                if (_value != null)
                {
                    // Stored under an empty key as a one-dictionary list, the shape the
                    // constructor accepts back; an expired value not yet cleared is still
                    // included.
                    list.Add(new Dictionary<string, object>{ { string.Empty, _value.Value } });
                }

                return list;
            }
        }
    }
}
