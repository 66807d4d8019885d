using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Cache.TimeLimited
{
    /// <summary>
    /// Memory cache whose entries each carry their own lifetime. Expired entries count as absent;
    /// with a cleanup time span they are also dropped in the background at that interval.
    /// </summary>
    public abstract class AbstractTimeLimitedMemoryCache<TKey, TValue>
    {
        private readonly Dictionary<TKey, TValue> _items = new Dictionary<TKey, TValue>();
        private readonly string _name;
        private readonly Log _log;
        private readonly Timer _cleanupTimer;

        protected AbstractTimeLimitedMemoryCache(TimeSpan? cleanupWaitTimeSpan, string name = null, Log log = null)
        {
            _name = name;
            _log = log;
            if (cleanupWaitTimeSpan.HasValue)
            {
                _cleanupTimer = new Timer(_ => Cleanup(), null, cleanupWaitTimeSpan.Value, cleanupWaitTimeSpan.Value);
            }
        }

        protected abstract bool IsExpired(TValue value);

        public void AddOrUpdate(TKey key, TValue value)
        {
            lock (_items)
            {
                _items[key] = value;
            }
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            lock (_items)
            {
                if (_items.TryGetValue(key, out value))
                {
                    if (!IsExpired(value))
                    {
                        return true;
                    }

                    _items.Remove(key);
                    value = default(TValue);
                }

                return false;
            }
        }

        /// <summary>
        /// Removes every entry whose key matches.
        /// </summary>
        public void Remove(Func<TKey, bool> keyCondition)
        {
            lock (_items)
            {
                foreach (var key in _items.Keys.Where(keyCondition).ToList())
                {
                    _items.Remove(key);
                }
            }
        }

        public void Clear()
        {
            lock (_items)
            {
                _items.Clear();
            }
        }

        private void Cleanup()
        {
            lock (_items)
            {
                var expired = _items.Where(x => IsExpired(x.Value)).Select(x => x.Key).ToList();
                foreach (var key in expired)
                {
                    _items.Remove(key);
                }

                if (expired.Count > 0 && _log != null && _log.IsEnabled)
                {
                    _log.Verbose($"[Cache] {_name ?? "Unnamed"}: {expired.Count} expired entries removed");
                }
            }
        }
    }

    /// <summary>
    /// Creation time and lifetime of an entry.
    /// </summary>
    public class TimeLimitedCacheValue
    {
        public TimeLimitedCacheValue(DateTime created, TimeSpan lifetimeSpan)
        {
            Created = created;
            LifetimeSpan = lifetimeSpan;
        }

        public DateTime Created { get; }

        public TimeSpan LifetimeSpan { get; }
    }

    public class TimeLimitedCacheValue<TValue> : TimeLimitedCacheValue
    {
        public TimeLimitedCacheValue(TValue value, TimeSpan lifetimeSpan) : base(DateTime.Now, lifetimeSpan)
        {
            Value = value;
        }

        public TValue Value { get; }
    }

    /// <summary>
    /// Key-value memory cache in which every value is kept for the time span given when it is
    /// added.
    /// </summary>
    public class TimeLimitedKeyValueMemoryCache<TKey, TValue> : AbstractTimeLimitedMemoryCache<TKey, TimeLimitedCacheValue<TValue>>
    {
        public TimeLimitedKeyValueMemoryCache(TimeSpan? cleanupWaitTimeSpan, string name = null, Log log = null) : base(cleanupWaitTimeSpan, name, log)
        {
        }

        public void AddOrUpdate(TKey key, TValue value, TimeSpan lifetimeSpan)
        {
            AddOrUpdate(key, new TimeLimitedCacheValue<TValue>(value, lifetimeSpan));
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            var found = TryGetValue(key, out TimeLimitedCacheValue<TValue> entry);
            value = found ? entry.Value : default(TValue);
            return found;
        }

        public TValue GetOrAdd(TKey key, Func<TValue> valueFactory, TimeSpan lifetimeSpan)
        {
            if (TryGetValue(key, out TValue value))
            {
                return value;
            }

            value = valueFactory();
            AddOrUpdate(key, value, lifetimeSpan);
            return value;
        }

        protected override bool IsExpired(TimeLimitedCacheValue<TValue> value)
        {
            return DateTime.Now - value.Created > value.LifetimeSpan;
        }
    }
}
