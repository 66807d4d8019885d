using System;

namespace Fenvivia.Common.Cache.TimeLimited
{
    /// <summary>
    ///     A tolerant timebased memory cache which lets you assign the time span life time of single object
    /// </summary>
    public class TolerantTimeLimitedMemomoryCache<T> : AbstractTimeLimitedMemoryCache<T, TimeLimitedCacheValue>
    {
        /// <summary>
        ///     The life time tolerance value
        /// </summary>
        private double tolerance;

        /// <summary>
        ///     The synchronizer for locked access to the tolerance
        /// </summary>
        private readonly object toleranceLock = new object();
        
        public TolerantTimeLimitedMemomoryCache(TimeSpan cleanupWaitTimeSpan, string name = null, Logging.Log log = null) : base(cleanupWaitTimeSpan, name, log)
        {
            // A tolerance of one applies each lifetime exactly as given until a caller raises it.
            Tolerance = 1.0f;
        }

        /// <summary>
        ///     The life time tolerance.
        /// 
        ///     E.g.: A life time of 10 minutes gets 12 minutes when tolerance is 1.2 for the first expiration check.
        /// 
        ///     Must be greater equal then one (1 = tolerance is off) 
        /// </summary>
        public double Tolerance
        {
            get
            {
                lock (toleranceLock)
                {
                    return tolerance;
                }
            }
            set
            {
                lock (toleranceLock)
                {
                    tolerance = value;
                }
            }
        }

        /// <summary>
        ///     Add new object to cache
        /// </summary>
        /// <param name="key">The cache key</param>
        /// <param name="created">The creation date and time of the object</param>
        /// <param name="lifeTimeSpan">The approximate lifetime of the object</param>
        public void Add(T key, DateTime created, TimeSpan lifeTimeSpan)
        {
            var val = new TimeLimitedCacheValue(created, lifeTimeSpan);

            // Adding an existing key replaces its creation time and lifetime.
            AddOrUpdate(key, val);
        }

        /// <summary>
        ///     Checks if the cache contains the given key
        /// </summary>
        /// <param name="key">The key which should be look up </param>
        /// <returns>true if found; otherwise false</returns>
        public bool Contains(T key)
        {
            // Whether an expired entry is reported depends on the base lookup, which decides using
            // IsExpired.
            var result = TryGetValue(key, out TimeLimitedCacheValue _);
            return result;
        }

        /// <summary>
        ///    @Inheritdoc
        /// </summary>
        protected override bool IsExpired(TimeLimitedCacheValue value)
        {
            // Uses local DateTime.Now, so the created time passed to Add must be local time too or
            // the age is shifted by the UTC offset.
            var delta = DateTime.Now - value.Created;

            // Tick count is scaled by the tolerance as a double, so a lifetime of 600 ticks with
            // tolerance 1.2 expires only after 720 ticks; equal counts are still live because the
            // comparison is strict.
            var result = delta.Ticks > (value.LifetimeSpan.Ticks * Tolerance);
            return result;
        }
    }
}
