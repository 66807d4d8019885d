using Fenvivia.Common.Logging;
using CacheUpdateReason = CacheEvictionReason;

namespace Fenvivia.Common.Cache
{
    using Rentevia.Core.Annotations;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Simple cache with key / value
    /// </summary>
    /// <typeparam name="TValue">Type of the stored value</typeparam>
    public class KeyValueCache<TValue> : Cache<TValue>
    {
        /// <summary>
        /// Nested key-value-pair with timestamp (internal for unit tests only)
        /// </summary>
        internal class KeyValueCacheValue : CacheValue<TValue>
        {
            /// <summary>
            /// Static per closed generic type, so indices are unique and strictly increasing across
            /// all caches with the same TValue. This gives a total order even when two entries
            /// share the same tick value.
            /// </summary>
            private static int _readCounter = 0; // Needed for Cleanup, because DateTime.ticks have not the needed precision
            public readonly int _readIndex;

            public KeyValueCacheValue(TValue value) : base(value)
            {
                // Interlocked keeps indices unique when values are created on several threads or
                // by different cache instances.
                _readIndex = Interlocked.Increment(ref _readCounter);
            }
        }

        private readonly object _lock = new object();

        /// <summary>
        /// the cached entries
        /// </summary>
        private Dictionary<string, KeyValueCacheValue> _items;

        /// <summary>
        /// a list to determine which is the oldest entry used in <see cref="AddOrUpdate(string,TValue)"/>
        /// </summary>
        private SortedDictionary<int, string> _recentlyUsed;

        /// <summary>
        /// A tolerance to determine when the item is expired. By default the remaining time will be subtracted from the item expiration time to match close to
        /// the Monitor's condition. This behavior will be replaced in a future version
        /// </summary>
        private double _tolerance;

        /// <summary>
        /// The number of items in the cache.
        /// </summary>
        public override int Size
        {
            get
            {
                lock (_lock)
                {
                    return _items.Count;
                }
            }
        }

        /// <summary>
        /// A tolerance to determine when the item is expired. By default the remaining time will be subtracted from the item expiration time to match close to
        /// the Monitor's condition. This behavior will be replaced in a future version
        /// </summary>
        public double Tolerance
        {
            get
            {
                lock (_lock)
                {
                    return _tolerance;
                }
            }
            set
            {
                lock (_lock)
                {
                    _tolerance = value;
                }
            }
        }

        /// <summary>
        /// Factory initialization
        /// </summary>
        /// <param name="configuration">The configuration.</param>
        /// <param name="items">Initial items, can be null</param>
        /// <param name="log">Logger or null</param>
        [Obsolete("Use CacheFactory instead")]
        internal KeyValueCache([NotNull] CacheConfiguration configuration, [CanBeNull] List<Dictionary<string, TValue>> items, [CanBeNull] Log log)
            : base(configuration, log)
        {
            _items = new Dictionary<string, KeyValueCacheValue>();
            _recentlyUsed = new SortedDictionary<int, string>();
            Tolerance = 1;
            // Each dictionary contributes only its first key; other keys are ignored, and an empty
            // dictionary makes First() throw. Tolerance is set above first because these adds may
            // evict.
            if (items != null)
            {
                foreach (var entry in items)
                {
                    var key = entry.Keys.First();
                    AddOrUpdate(key, entry[key]);
                }
            }
        }

        /// <summary>
        /// Try to get a value
        /// </summary>
        /// <param name="key">The identifier</param>
        /// <param name="value">The result is stored in this value</param>
        /// <returns>If this returns true, the value is filled and not expired, if the return value is false the value is the default value of TValue and the entry expired</returns>
        public bool TryGetValue([NotNull] CacheKey key, out TValue value)
        {
            return TryGetValue(key.ToString(), out value);
        }

        /// <summary>
        /// Try to get a value
        /// </summary>
        /// <param name="key">The identifier</param>
        /// <param name="value">The value to set</param>
        /// <returns>If this returns true, the value is filled and not expired, if the return value is false the value is the default value of TValue and the entry expired</returns>
        public override bool TryGetValue(string key, out TValue value)
        {
            lock (_lock)
            {
                // A missing key and an expired key both yield default(TValue) and false.
                if (!_items.TryGetValue(key, out var item))
                {
                    value = default(TValue);
                    return false;
                }

                // Expired entries are removed on read, so a later Size no longer counts them.
                if (IsExpired(item))
                {
                    EvictAndNotify(key, CacheUpdateReason.EvictedExpiration);
                    value = default(TValue);
                    return false;
                }

                value = item.Value;
                return true;
            }
        }

        /// <summary>
        /// Add or update a new value with the current timestamp
        /// </summary>
        /// <param name="key">the key</param>
        /// <param name="value">The value to set</param>
        public void AddOrUpdate([NotNull] CacheKey key, [CanBeNull] TValue value)
        {
            AddOrUpdate(key.ToString(), value);
        }

        /// <summary>
        /// Add or update a new value with the current timestamp
        /// </summary>
        /// <param name="key">the key</param>
        /// <param name="value">The value to set</param>
        public override void AddOrUpdate(string key, TValue value)
        {
            lock (_lock)
            {
                Log(() => $"[AddOrUpdate]: {key} - {value}");

                var newItem = new KeyValueCacheValue(value);
                // Reuse of a key must drop its old index; otherwise _recentlyUsed would keep a
                // stale entry pointing at the same key and could evict the fresh value.
                var oldItem = _items.Get(key);
                if (oldItem != null)
                {
                    _recentlyUsed.Remove(oldItem._readIndex);
                }

                _items[key] = newItem;
                // The new write gets the highest index, so updating a key moves it to the newest
                // position. Reads never change the order.
                _recentlyUsed[newItem._readIndex] = key;

                // maximum reached, has to remove an item
                var necessityToRemoveItem = Configuration.MaximumItems != 0 && _items.Count > Configuration.MaximumItems;
                // MaximumItems of 0 means no limit. With a limit of 2, adding a third key evicts
                // the entry with the smallest index, the oldest write. At most one entry is
                // removed per add, which is enough because each add grows the count by at most
                // one.
                if (necessityToRemoveItem)
                {
                    var olderUsedCacheKey = _recentlyUsed.First();
                    this.EvictAndNotify(olderUsedCacheKey.Value, CacheUpdateReason.EvictedItemLimit);
                }
            }
        }

        public void Remove([NotNull] CacheKey key)
        {
            Remove(key.ToString());
        }

        /// <inheritdoc />
        public override void Remove(string key)
        {
            // Logs outside the lock; EvictAndNotify takes the lock itself.
            Log(() => $"[Remove]: {key}");
            EvictAndNotify(key, CacheUpdateReason.RemoveCall);
        }

        /// <summary>
        /// Removing an absent key is a no-op and logs nothing. Monitor locks are re-entrant, so
        /// callers already holding _lock can call this.
        /// </summary>
        private void EvictAndNotify([NotNull] string key, CacheUpdateReason reason)
        {
            lock (_lock)
            {
                if (!_items.TryGetValue(key, out var item))
                {
                    return;
                }

                _items.Remove(key);
                // _items and _recentlyUsed must stay in step: one index per key, with every index
                // pointing at a present key.
                _recentlyUsed.Remove(item._readIndex);

                this.LogUpdate(() => key, reason);
            }
        }

        public bool Contains([NotNull] CacheKey key)
        {
            return Contains(key.ToString());
        }

        /// <summary>
        /// Reset all entries.
        /// </summary>
        [Obsolete("Prefer a self-invalidating key selection.")]
        public override void Reset()
        {
            lock (_lock)
            {
                Log(() => "[Reset]");

                // New instances replace the old ones rather than being cleared, and both are
                // always replaced together.
                _items = new Dictionary<string, KeyValueCacheValue>();
                _recentlyUsed = new SortedDictionary<int, string>();

                LogUpdate(() => "Cache has been resetted", CacheUpdateReason.Reset);
            }
        }

        /// <summary>
        /// Get all stored entries for use in <see cref="CacheFactory.CreateKeyValueCache{TValue}(Fenvivia.Common.Cache.CacheConfiguration,System.Collections.Generic.IEnumerable{System.Collections.Generic.Dictionary{string,TValue}})"/>
        /// </summary>
        /// <returns>A list of dictionaries (size 1)</returns>
        [NotNull]
        [Obsolete("Only used by CacheFactory")]
        public override List<Dictionary<string, object>> GetItems()
        {
            lock (_lock)
            {
                // Entries come out oldest write first, expired ones included, each wrapped in a
                // one-entry dictionary. Re-adding them in this order keeps their relative age.
                var list = _recentlyUsed.Select(x => new Dictionary<string, object> { { x.Value, _items[x.Value].Value } }).ToList();
                return list;
            }
        }

        /// <summary>
        /// Helper function checks if the value is expired
        /// </summary>
        /// <param name="value">The value</param>
        /// <returns>true if the value is expired</returns>
        protected bool IsExpired(CacheValue<TValue> value)
        {
            return IsExpired(value, Tolerance);
        }

        /// <summary>
        /// Cleanup all expired entries. <see cref="IsExpired"/>
        /// </summary>
        public override void Cleanup()
        {
            lock (_lock)
            {
                // Without an ExpirationTime nothing can expire, so the scan is skipped.
                if (Configuration.ExpirationTime.HasValue)
                {
                    Log(() => "[Cleanup]");
                    this.EvictExpiredItems();
                }
            }
        }

        /// <summary>
        /// Once used, this method assumes that the Entries are sorted by their insert-date
        /// </summary>
        private void EvictExpiredItems()
        {
            // TakeWhile stops at the first live entry, relying on index order matching creation
            // order. ToList finishes the scan before eviction changes the sorted dictionary, which
            // would otherwise throw during enumeration.
            foreach (var expiredItem in _recentlyUsed.TakeWhile(x => this.IsExpired(_items[x.Value])).ToList())
            {
                EvictAndNotify(expiredItem.Value, CacheUpdateReason.EvictedExpiration);
            }
        }
    }

    public static class Memoizer
    {
        private static readonly KeyValueCache<object> _memoizerCache = CacheFactory.CreateKeyValueCache<object>(new CacheConfiguration { Name = "Memoizer" }, null);
        private static readonly object _memoizerLock = new object();

        /// <summary>
        /// The lock spans block(), so concurrent callers for any key wait, and block runs once per
        /// key while its entry is cached. A null result is stored and reused too. A cached object
        /// of another type makes the cast throw.
        /// </summary>
        public static T Execute<T>(string key, Func<object> block)
        {
            object value;
            lock (_memoizerLock)
            {
                if (_memoizerCache.TryGetValue(key, out value))
                {
                    return (T)value;
                }

                value = block();
                _memoizerCache.AddOrUpdate(key, value);
                return (T)value;
            }
        }

        /// <summary>
        /// Forces the next Execute for this key to run its block again.
        /// </summary>
        public static void Remove(string key)
        {
            lock (_memoizerLock)
            {
                _memoizerCache.Remove(key);
            }
        }
    }
}
