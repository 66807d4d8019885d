/*
 * Keeps two short-lived, process-wide caches keyed by path: one of raw header objects and one of
 * parsed headers stored with a length. Each cache is a dictionary guarded by its own lock object.
 * Each entry records the time it was added and expires once timeout milliseconds have passed; the
 * next lookup of that path then removes it. Lookups return nothing while
 * Configuration.Instance.UseCache is off, but adding does not check that flag. The invalidation
 * methods clear one path, or everything, from both caches, taking one lock after the other rather
 * than holding both at once.
 */
using System;
using System.Collections.Generic;
using Rentevia.Core;
using Rentevia.Core.IEncryption.IHeaders;

namespace Rentevia.Encryption.Headers
{
    public class HeaderCache
    {
        /// <summary>
        /// Entry lifetime in milliseconds, shared by both caches and read at lookup time, so
        /// changing it also changes how long entries already stored stay valid. With 5000, an entry
        /// added at t=0 is served up to and including t=5000 ms and is dropped by the first lookup
        /// after that.
        /// </summary>
        public static int timeout = 5000;

        #region RawHeader cache

        /// <summary>
        /// Guards rawHeaders; every read or write of that dictionary happens inside this lock
        /// because Dictionary is not safe for concurrent use.
        /// </summary>
        private static readonly object rawHeaderLock = new object();

        /// <summary>
        /// Uses the default ordinal, case-sensitive string comparer, so paths that differ only in
        /// case are separate entries.
        /// </summary>
        private static readonly Dictionary<string, RawHeaderValue> rawHeaders = new Dictionary<string, RawHeaderValue>();

        public struct RawHeaderValue
        {
            public DateTime Timestamp;

            public IRawHeader Value;

            public RawHeaderValue(DateTime timestamp, IRawHeader value)
            {
                this.Timestamp = timestamp;
                this.Value = value;
            }
        }

        public static bool TryGetRawHeader(string path, out IRawHeader value)
        {
            value = null;
            if (!Configuration.Instance.UseCache)
            {
                return false;
            }

            RawHeaderValue tValue;
            // The time is read before waiting on the lock, so time spent waiting does not count
            // against the entry.
            DateTime now = DateTime.Now;
            lock (HeaderCache.rawHeaderLock)
            {
                if (HeaderCache.rawHeaders.TryGetValue(path, out tValue))
                {
                    DateTime timeout = tValue.Timestamp.AddMilliseconds(HeaderCache.timeout);
                    // An entry exactly at its expiry instant still counts as valid. Otherwise
                    // control falls through and the entry is removed, so stale entries do not stay
                    // in the dictionary.
                    if (timeout >= now)
                    {
                        value = tValue.Value;
                        return true;
                    }
                    HeaderCache.rawHeaders.Remove(path);
                }
            }

            return false;
        }

        public static void AddRawHeader(string path, IRawHeader value)
        {
            lock (HeaderCache.rawHeaderLock)
            {
                // Indexer assignment overwrites any entry for the path and restarts its expiry
                // clock.
                HeaderCache.rawHeaders[path] = new RawHeaderValue(DateTime.Now, value);
            }
        }

        #endregion

        #region Header cache

        private static readonly object headerLock = new object();

        private static readonly Dictionary<string, HeaderValue> headers = new Dictionary<string, HeaderValue>();

        public struct HeaderValue
        {
            public DateTime Timestamp;

            public Header Value;

            /// <summary>
            /// Length the header was cached for; a lookup with a nonzero length hits only when the
            /// two are equal.
            /// </summary>
            public long Length;

            public HeaderValue(DateTime timestamp, Header value, long length)
            {
                this.Timestamp = timestamp;
                this.Value = value;
                this.Length = length;
            }
        }

        private static int counter = 0;

        private static int hit1 = 0;

        private static int hit2 = 0;

        private static int hit3 = 0;

        private static int miss = 0;

        /// <summary>
        /// A length of 0 accepts any stored length. A live entry whose length differs is treated
        /// like an expired one. For example, stored with 120 and asked for with 96, it is removed
        /// and the call returns false, so the caller has to add it again.
        /// </summary>
        public static bool TryGetHeader(string path, out Header value, long length = 0)
        {
            value = null;
            if (!Configuration.Instance.UseCache)
            {
                return false;
            }

            HeaderValue tValue;
            DateTime now = DateTime.Now;
            lock (HeaderCache.headerLock)
            {
                counter++;
                if (HeaderCache.headers.TryGetValue(path, out tValue))
                {
                    hit1++;
                    DateTime timeout = tValue.Timestamp.AddMilliseconds(HeaderCache.timeout);
                    if (timeout >= now)
                    {
                        hit2++;
                        if (length == 0 || tValue.Length == length)
                        {
                            hit3++;
                            value = tValue.Value;
                            return true;
                        }
                    }
                    HeaderCache.headers.Remove(path);
                }
                miss++;
            }

            return false;
        }

        public static void AddHeader(string path, Header value, long length)
        {
            lock (HeaderCache.headerLock)
            {
                HeaderCache.headers[path] = new HeaderValue(DateTime.Now, value, length);
            }
        }

        /// <summary>
        /// Headers are removed before raw headers, so between the two steps a reader can still find
        /// the raw header after the parsed one is gone.
        /// </summary>
        public static void InvalidateHeader(string path)
        {
            lock (HeaderCache.headerLock)
            {
                HeaderCache.headers.Remove(path);
            }

            lock (HeaderCache.rawHeaderLock)
            {
                HeaderCache.rawHeaders.Remove(path);
            }
        }

        public static void Invalidate()
        {
            lock (HeaderCache.headerLock)
            {
                HeaderCache.headers.Clear();
            }

            lock (HeaderCache.rawHeaderLock)
            {
                HeaderCache.rawHeaders.Clear();
            }
        }

        #endregion
    }
}
