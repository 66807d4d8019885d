/*
 * Process-wide cache of parsed headers, keyed by physical path, with entries expiring after five
 * seconds. The stream length is stored with each header, so a lookup only hits while the file
 * keeps that exact length; a file whose size changed gets a miss and is read again.
 */
using System;
using Fenvivia.Common.Cache;

namespace Rentevia.Encryption.Headers
{
    public class HeaderCache
    {
        private readonly KeyValueCache<Value> _cache = CacheFactory.CreateKeyValueCache<Value>(
            new CacheConfiguration
            {
                Name = "Headers",
                ExpirationTime = TimeSpan.FromSeconds(5)
            });

        private HeaderCache()
        {
        }

        public class Value
        {
            public Header Header;
            public long Length;

            public Value(long length, Header header)
            {
                Header = header;
                Length = length;
            }
        }

        private static readonly HeaderCache Instance = new HeaderCache();
        public static HeaderCache Current => Instance;

        public void AddOrUpdateHeader(string physicalPath, long length, Header header)
        {
            _cache.AddOrUpdate(physicalPath, new Value(length, header));
        }

        /// <summary>
        /// A cached entry with a different length counts as a miss but stays in the cache until it
        /// is overwritten or expires.
        /// </summary>
        public bool TryGetHeader(string physicalPath, long length, out Header result)
        {
            Value value;
            if (_cache.TryGetValue(physicalPath, out value) && value.Length == length)
            {
                result = value.Header;
                return true;
            }
            result = null;
            return false;
        }

        public void Remove(string key)
        {
            _cache.Remove(key);
        }

        public void Invalidate()
        {
            _cache.Reset();
        }
    }
}
