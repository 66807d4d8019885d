/*
 * Keeps parsed headers in one process-wide cache keyed by physical path, with entries set to
 * expire after five seconds. Each entry stores the file length seen when the header was added. A
 * lookup succeeds only if the caller's current length matches that stored length, so a file that
 * grew or shrank misses and has to be parsed again.
 */
using Rentevia.Core.Annotations;
using Fenvivia.Common.Cache;

namespace Rentevia.Encryption.Headers
{
    public class HeaderCache
    {
        private readonly KeyValueCache<Value> _cache = CacheFactory.CreateKeyValueCache<Value>(new CacheConfiguration {Name = "ParsedHeaders", ExpirationTime = System.TimeSpan.FromSeconds(5)});

        private HeaderCache()
        {
        }

        static readonly HeaderCache _current = new HeaderCache();

        [NotNull]
        public static HeaderCache Current => _current;

        public void AddOrUpdateHeader(string physicalPath, long length, Header header)
        {
            _cache.AddOrUpdate(physicalPath, new Value(length, header));
        }

        public bool TryGetHeader(string physicalPath, long length, out Header result)
        {
            Value value;
            if (_cache.TryGetValue(physicalPath, out value))
            {
                // A cached entry with a different length counts as a miss: for example, an entry
                // stored at 1024 and looked up at 2048 falls through, and result is set to null.
                if (value.Length == length)
                {
                    result = value.Header;
                    return true;
                }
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
    }
}
