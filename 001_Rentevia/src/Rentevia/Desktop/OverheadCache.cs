/*
 * Caches a uint per file under a key built from its path, size and last-write ticks, in a
 * persistent cache capped at 500,000 items and shared through Current. MarkDirty makes the next
 * lookup for that path miss, so the caller recomputes the value and stores it with AddOrUpdate.
 */
using Rentevia.Core;
using Fenvivia.Common.Cache;
using Fenvivia.Common.IO;
using System.Collections.Generic;

namespace Rentevia.Desktop
{
    public class OverheadCache
    {
        private readonly HashSet<string> _dirtyPaths = new HashSet<string>();
        private readonly KeyValueCache<uint> _overheadCache = CacheFactory.CreateKeyValueCache<uint>(new CacheConfiguration { Name = "OverheadCache", Persistent = true, MaximumItems = 500 * 1000 });
        private static readonly OverheadCache _instance = new OverheadCache();
        public static OverheadCache Current => _instance;

        public void MarkDirty(string physicalPath)
        {
            lock (_dirtyPaths)
            {
                _dirtyPaths.Add(physicalPath);
            }
        }

        public bool TryGetValue(CacheKey key, string physicalPath, out uint value)
        {
            lock (_dirtyPaths)
            {
                // Remove is true once per mark, so marking a path twice before a lookup still
                // forces only one miss. It also drops the stale entry.
                if (_dirtyPaths.Remove(physicalPath))
                {
                    _overheadCache.Remove(key);
                    value = 0;
                    return false;
                }
            }

            return _overheadCache.TryGetValue(key, out value);
        }

        public void AddOrUpdate(CacheKey key, uint value)
        {
            _overheadCache.AddOrUpdate(key, value);
        }

        public static CacheKey GetCacheKey(string physicalPath, FileSystemEntryInfo info)
        {
            // A change in size or modification time already yields a different key.
            return CacheKey.From(physicalPath, info.FileSize, info.LastModified.Ticks);
        }
    }
}
