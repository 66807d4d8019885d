/*
 * Keeps raw headers keyed by string in a time-limited memory cache that callers share through one
 * lazily created instance. Current creates it under a lock on first use, and Invalidate empties it
 * through Clear.
 */
using System;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using Rentevia.Core;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Cache.TimeLimited;
using Fenvivia.Common.Logging;

namespace Rentevia.Encryption.Headers
{
    public class RawHeaderCache : TimeLimitedKeyValueMemoryCache<string, IRawHeader>
    {
        /// <summary>
        /// Volatile so a thread reading outside the lock sees the instance only once it is fully
        /// assigned.
        /// </summary>
        private static volatile RawHeaderCache instance;
        private static readonly object syncRoot = new object();

        public RawHeaderCache() : base(default(TimeSpan?), null, null)
        {
        }

        public static RawHeaderCache Current
        {
            get
            {
                if (instance == null)
                {
                    lock (syncRoot)
                    {
                        // Checked again because another thread may have created it while this one
                        // waited.
                        if (instance == null)
                        {
                            instance = new RawHeaderCache();
                        }
                    }
                }

                return instance;
            }
        }

        public void Invalidate()
        {
            this.Clear();
        }
    }
}
