/*
 * Abstract base for caches whose entries age out. Subclasses supply the storage and its
 * operations, while this class holds the configuration and an optional logger. It builds a
 * membership test and an age check on top of them, and sends log messages through one gate that
 * drops them when no enabled logger exists.
 */
using Fenvivia.Common.Logging;
using CacheUpdateReason = CacheEvictionReason;

namespace Fenvivia.Common.Cache
{
    using Rentevia.Core.Annotations;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    /// <summary>
    /// Base implementation of a timeout cache
    /// </summary>
    /// <typeparam name="TValue">Type of the stored value</typeparam>
    public abstract class Cache<TValue> : ILoggable, IResettable, ICacheStore
    {
        private readonly Log _logger;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly CacheConfiguration _configuration;

        public abstract int Size { get; }

        public abstract void AddOrUpdate([NotNull] string key, [CanBeNull] TValue value);

        public abstract bool TryGetValue([NotNull] string key, out TValue value);

        public abstract void Remove([NotNull] string key);

        [Obsolete("Prefer a self-invalidating key selection.")]
        public abstract void Reset();

        [Obsolete("Only used by cacheFactory")]
        public abstract void Cleanup();

        [Obsolete("Only used by CacheFactory")]
        public abstract List<Dictionary<string, object>> GetItems();

        protected Cache([NotNull] CacheConfiguration configuration, [CanBeNull] Log log)
        {
            _logger = log;
            _configuration = configuration;
        }

        public CacheConfiguration Configuration => _configuration;

        public bool Contains(string key)
        {
            TValue _;
            // The answer comes entirely from the subclass's TryGetValue, so anything it reports as
            // missing or expired counts as not contained, and the fetched value is discarded.
            return TryGetValue(key, out _);
        }

        protected bool IsExpired(CacheValue<TValue> value, double tolerance = 1)
        {
            // Age is measured in ticks since creation. With a 10-minute expiration and a tolerance
            // of 0.5, an entry expires after 5 minutes; with no expiration configured, nothing
            // expires.
            return _configuration.ExpirationTime.HasValue && System.DateTime.UtcNow.Ticks - value.Created > _configuration.ExpirationTime.Value.Ticks * tolerance;
        }

        internal void LogUpdate(Func<string> message, CacheUpdateReason reason)
        {
            Log(() => $"{message()} ({reason})");
        }

        protected void Log(Func<string> message)
        {
            // Messages arrive as delegates, so their text is built only when an enabled logger is
            // present.
            if (_logger == null || !_logger.IsEnabled)
            {
                return;
            }

            _logger.Verbose(
                $"[Cache] {_configuration.Name ?? "Unnamed"}: {message()}");
        }
    }
}
