/*
 * Keeps a persistent cache of uint values, shared through one static instance and keyed by a
 * file's path, size and last-modified ticks. Callers build a key with GetCacheKey, read with
 * TryGetValue and store with AddOrUpdate. MarkDirty flags a path so that the next TryGetValue for
 * it drops the cached entry and reports a miss. Only the dirty-path set is guarded by a lock.
 */
using System.Collections.Generic;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Cache;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop
{
	public class OverheadCache
	{
		private readonly HashSet<string> _dirtyPhysicalPaths = new HashSet<string>();
		private readonly KeyValueCache<uint> _cache = CacheFactory.CreateKeyValueCache<uint>(new CacheConfiguration { Name = ResourceStrings.Lookup(-1056253343), Persistent = true, MaximumItems = 500000 });

		[NotNull]
		public static OverheadCache Current { get; } = new OverheadCache();

		public void MarkDirty([NotNull] string physicalPath)
		{
			lock (_dirtyPhysicalPaths)
			{
				_dirtyPhysicalPaths.Add(physicalPath);
			}
		}

		public bool TryGetValue([NotNull] CacheKey key, [NotNull] string physicalPath, out uint value)
		{
			lock (_dirtyPhysicalPaths)
			{
				// Remove returns true only once per flagged path, so only the first lookup after
				// MarkDirty misses, and repeated marks collapse into one.
				if (_dirtyPhysicalPaths.Remove(physicalPath))
				{
					_cache.Remove(key);

					value = 0;
					return false;
				}
			}

			return _cache.TryGetValue(key, out value);
		}

		public void AddOrUpdate([NotNull] CacheKey key, uint value)
		{
			_cache.AddOrUpdate(key, value);
		}

		[NotNull]
		public static CacheKey GetCacheKey([NotNull] string physicalPath, [NotNull] FileSystemEntryInfo info)
		{
			// A change in size or modification time gives a new key, so stale entries are not
			// found even without MarkDirty.
			var key = CacheKey.From(physicalPath, info.FileSize, info.LastModified.Ticks);
			return key;
		}
	}
}
