/*
 * Memoizes file system lookups for paths under directories registered for caching, and drops those
 * results when a directory watcher reports a change. Each lookup method takes the path plus a
 * callback that performs the real query. When global caching is off, or the path lies under no
 * registered directory, the callback runs directly. Otherwise the method checks its own
 * time-limited cache, then tries a cached full entry or the parent directory's cached listing, and
 * only then calls the callback. Entries live 2 or 20 seconds depending on whether the enclosing
 * registered directory was flagged as high-latency. Invalidate clears related keys from all five
 * caches and notifies the registered delegates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

using Fenvivia.Common.Cache.TimeLimited;
using Fenvivia.Common.Collections;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.IO
{
	public static class FileCacheHelper
	{
		/// <summary>
		/// How long a cached result stays valid for paths outside any directory flagged as
		/// high-latency; GetLifetimeSpan reads it at each insert.
		/// </summary>
		public static TimeSpan DefaultEntryLifetimeSpan = TimeSpan.FromSeconds(2);
		/// <summary>
		/// Lifetime used instead of the default when the path falls under a directory registered
		/// with isRunningOnHighLatencyDirectory set to true.
		/// </summary>
		public static TimeSpan NetworkEntryLifetimeSpan = TimeSpan.FromSeconds(20);
		/// <summary>
		/// Passed to every cache below as its cleanup wait; it is read once when the static fields
		/// initialize, so changing it later does not affect caches already built.
		/// </summary>
		public static TimeSpan DefaultCleanupWaitTimeSpan = TimeSpan.FromSeconds(60);

		/// <summary>
		/// When false, every lookup bypasses the caches and calls its callback, whatever
		/// directories are registered.
		/// </summary>
		public static bool IsGlobalCachingEnabled = true;

		/// <summary>
		/// Five separate caches, all keyed by uniform path: full entries, directory listings,
		/// attributes, and positive file and directory existence results.
		/// </summary>
		private static readonly TimeLimitedKeyValueMemoryCache<string, FileSystemEntryInfo> FileSystemEntryInfoCache = new TimeLimitedKeyValueMemoryCache<string, FileSystemEntryInfo>(DefaultCleanupWaitTimeSpan, "FileSystemEntryInfo");
		private static readonly TimeLimitedKeyValueMemoryCache<string, List<FileSystemEntryInfo>> DirectoryContentsCache = new TimeLimitedKeyValueMemoryCache<string, List<FileSystemEntryInfo>>(DefaultCleanupWaitTimeSpan, "DirectoryContents");
		private static readonly TimeLimitedKeyValueMemoryCache<string, FileAttributes> GetFileAttributesCache = new TimeLimitedKeyValueMemoryCache<string, FileAttributes>(DefaultCleanupWaitTimeSpan, "GetFileAttributes");
		private static readonly TimeLimitedKeyValueMemoryCache<string, bool> FileExistsCache = new TimeLimitedKeyValueMemoryCache<string, bool>(DefaultCleanupWaitTimeSpan, "FileExists");
		private static readonly TimeLimitedKeyValueMemoryCache<string, bool> DirectoryExistsCache = new TimeLimitedKeyValueMemoryCache<string, bool>(DefaultCleanupWaitTimeSpan, "DirectoryExists");

		/// <summary>
		/// Stores the directory watchers per directory.
		/// </summary>
		private static readonly IConcurrentDictionary<String, AbstractDirectoryWatcher> CachedDirectoryWatchers = CollectionFactory.CreateConcurrentDictionary<string, AbstractDirectoryWatcher>();
		/// <summary>
		/// Stores whether a directory is a network directory or not.
		/// </summary>
		private static readonly IConcurrentDictionary<String, Boolean> DirectoryIsNetworkDirectory = CollectionFactory.CreateConcurrentDictionary<string, Boolean>();

		/// <summary>
		/// Listeners told about invalidations; access is guarded by locking the list itself.
		/// </summary>
		private static readonly List<IFileCacheHelperDelegate> Delegates = new List<IFileCacheHelperDelegate>();

		/// <summary>
		/// Enables caching for a specific directory.
		/// </summary>
		public static void EnableCachingForDirectory(string path, Boolean isRunningOnHighLatencyDirectory)
		{
			// Clears leftovers before the watcher is added; the Enabled reason makes Invalidate
			// skip its caching check, which would otherwise fail because the directory is not
			// registered yet.
			Invalidate(FileCacheItemInvalidatedReason.Enabled, true, path);
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			Log.FileCache.Info($"Start observing changes for directory {uniformPath}");
			AbstractDirectoryWatcher watcher = DirectoryWatcherFactory.GetOrCreateDirectoryWatcher(uniformPath);
			// Each change the watcher reports flows through WatcherItemChanged into Invalidate.
			watcher.ItemChanged += WatcherItemChanged;
			CachedDirectoryWatchers.AddOrUpdate(uniformPath, watcher);
			// GetLifetimeSpan reads this flag to choose the 20 second lifetime for paths beneath
			// it.
			DirectoryIsNetworkDirectory.AddOrUpdate(path, isRunningOnHighLatencyDirectory);
			Log.FileCache.Info($"Started observing changes for directory {uniformPath}");
		}

		/// <summary>
		/// Disabled caching for a specific directory.
		/// </summary>
		public static void DisableCachingForDirectory(string path)
		{
			// Invalidation must come before the watcher is removed, because Invalidate skips paths
			// for which IsCachingEnabled is false, and removing the watcher makes it false.
			Invalidate(FileCacheItemInvalidatedReason.Disabled, true, path);
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			Log.FileCache.Info($"Stop observing changes for directory {uniformPath}");
			AbstractDirectoryWatcher watcher;
			if (CachedDirectoryWatchers.TryRemove(uniformPath, out watcher))
			{
				// Unsubscribing stops further change events from invalidating entries for this
				// directory.
				watcher.ItemChanged -= WatcherItemChanged;
			}
			Boolean isNetworkDirectory;
			DirectoryIsNetworkDirectory.TryRemove(path, out isNetworkDirectory);
			Log.FileCache.Info($"Stopped observing changes for directory {uniformPath}");
		}

		private static void WatcherItemChanged(object sender, FileSystemItemChangedEventArgs args)
		{
			Invalidate(MapFileSystemItemChangedTypeToFileCacheItemInvalidatedReason(args.Type), args.IsDirectory, args.PhysicalPath);
		}

		private static FileCacheItemInvalidatedReason MapFileSystemItemChangedTypeToFileCacheItemInvalidatedReason(FileSystemItemChangedType itemChangedType)
		{
			switch (itemChangedType)
			{
				case FileSystemItemChangedType.Created:
					return FileCacheItemInvalidatedReason.ItemCreated;
				case FileSystemItemChangedType.Deleted:
					return FileCacheItemInvalidatedReason.ItemDeleted;
				case FileSystemItemChangedType.Moved:
					return FileCacheItemInvalidatedReason.ItemMoved;
				default:
					// Any change type other than created, deleted or moved is reported as a plain
					// change.
					return FileCacheItemInvalidatedReason.ItemChanged;
			}
		}

		/// <summary>
		/// Lookup order is own cache, then the parent directory's cached listing, then the
		/// callback; a null result is returned but not stored, so the next call queries again.
		/// </summary>
		internal static FileSystemEntryInfo GetFileSystemEntryInfo(string path, Func<FileSystemEntryInfo> getFileSystemEntryInfo)
		{
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			bool useCache = IsCachingEnabled(uniformPath);

			if (!useCache)
			{
				return getFileSystemEntryInfo();
			}

			FileSystemEntryInfo entry;
			var cacheHit = FileSystemEntryInfoCache.TryGetValue(uniformPath, out entry);
			if (cacheHit)
			{
				return entry;
			}

			var hasMatch = TryGetMatchingEntryFromParent(path, out entry);
			if (!hasMatch)
			{
				entry = getFileSystemEntryInfo();
			}

			if (entry != null)
			{
				AddOrUpdate(uniformPath, FileSystemEntryInfoCache, entry);
			}

			return entry;
		}

		private static bool IsCachingEnabled(string uniformPath)
		{
			// A registered directory also covers every path beneath it, because matching is a
			// plain string prefix test against the watcher keys.
			return IsGlobalCachingEnabled && CachedDirectoryWatchers.Keys.Any(watcherPath => uniformPath.StartsWith(watcherPath));
		}

		/// <summary>
		/// On a miss, GetOrAdd stores the callback's list with the lifetime that applies to this
		/// path and returns it.
		/// </summary>
		internal static List<FileSystemEntryInfo> GetFileSystemEntryInfos(string path, Func<List<FileSystemEntryInfo>> getFileSystemEntryInfos)
		{
			var uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			var useCache = IsCachingEnabled(uniformPath);

			if (!useCache)
			{
				return getFileSystemEntryInfos();
			}

			var lifetimeSpan = GetLifetimeSpan(uniformPath);

			var cache = DirectoryContentsCache.GetOrAdd(uniformPath, getFileSystemEntryInfos, lifetimeSpan);
			return cache;
		}

		/// <summary>
		/// Unlike the existence checks, attributes are cached however they were obtained, including
		/// from the callback.
		/// </summary>
		internal static FileAttributes GetAttributesCached(string path, Func<FileAttributes> getFileAttributes)
		{
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			bool useCache = IsCachingEnabled(uniformPath);

			if (!useCache)
			{
				return getFileAttributes();
			}

			FileAttributes attributes;
			var cacheHit = GetFileAttributesCache.TryGetValue(uniformPath, out attributes);

			if (cacheHit)
			{
				return attributes;
			}

			FileSystemEntryInfo entry;
			var hasMatch = TryGetMatchingEntry(uniformPath, out entry);
			if (hasMatch)
			{
				attributes = entry.Attributes;
			}
			else
			{
				attributes = getFileAttributes();
			}

			return AddOrUpdate(uniformPath, GetFileAttributesCache, attributes);
		}

		/// <summary>
		/// Only a true result is cached, so a missing file is checked again on every call, while a
		/// present one is trusted until its entry expires or is invalidated; a cached entry that is
		/// a directory yields false.
		/// </summary>
		internal static bool FileExists(string path, Func<bool> fileExists)
		{
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			bool useCache = IsCachingEnabled(uniformPath);

			if (!useCache)
			{
				return fileExists();
			}

			bool exists;
			var cacheHit = FileExistsCache.TryGetValue(uniformPath, out exists);

			if (cacheHit)
			{
				return exists;
			}

			FileSystemEntryInfo entry;
			var hasMatch = TryGetMatchingEntry(uniformPath, out entry);
			if (hasMatch)
			{
				exists = !entry.IsDirectory;
			}
			else
			{
				exists = fileExists();
			}

			if (exists)
			{
				AddOrUpdate(uniformPath, FileExistsCache, true);
			}

			return exists;
		}

		/// <summary>
		/// Same scheme as FileExists but for directories: a cached entry's IsDirectory flag answers
		/// directly, and only true results are stored.
		/// </summary>
		internal static bool GetDirectoryFlagCached(string path, Func<bool> directoryExists)
		{
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			bool useCache = IsCachingEnabled(uniformPath);

			if (!useCache)
			{
				return directoryExists();
			}

			bool exists;
			var cacheHit = DirectoryExistsCache.TryGetValue(uniformPath, out exists);

			if (cacheHit)
			{
				return exists;
			}

			FileSystemEntryInfo entry;
			var hasMatch = TryGetMatchingEntry(uniformPath, out entry);
			if (hasMatch)
			{
				exists = entry.IsDirectory;
			}
			else
			{
				exists = directoryExists();
			}

			if (exists)
			{
				AddOrUpdate(uniformPath, DirectoryExistsCache, true);
			}

			return exists;
		}

		/// <summary>
		/// For each path under a watched directory, or any path when reason is Enabled, removes
		/// from all five caches every key that starts with the path's parent directory or is a
		/// prefix of the path itself. For example, invalidating X\a.txt removes X\b.txt, X and X's
		/// ancestors, since the parent listing and their existence results may be stale. Delegates
		/// get one notification listing only the paths actually processed, and none when no path
		/// was processed.
		/// </summary>
		public static void Invalidate(FileCacheItemInvalidatedReason reason, bool isDirectory, params string[] pathsToInvalidate)
		{
			List<string> invalidatedPaths = new List<string>();
			foreach (string pathToInvalidate in pathsToInvalidate)
			{
				string uniformPathToInvalidate = global::Fenvivia.Common.IO.Path.GetUniformPath(pathToInvalidate);
				if (reason != FileCacheItemInvalidatedReason.Enabled && !IsCachingEnabled(uniformPathToInvalidate))
				{
					continue;
				}

				string directory = Path.GetDirectoryName(uniformPathToInvalidate);
				// When the path has no parent directory the predicate matches no key, yet the path
				// is still reported to delegates.
				Func<string, bool> p = key => directory != null && (key.StartsWith(directory) || uniformPathToInvalidate.StartsWith(key));
				FileSystemEntryInfoCache.Remove(p);
				DirectoryContentsCache.Remove(p);
				GetFileAttributesCache.Remove(p);
				FileExistsCache.Remove(p);
				DirectoryExistsCache.Remove(p);
				invalidatedPaths.Add(pathToInvalidate);
			}

			if (invalidatedPaths.Count > 0)
			{
				OnItemInvalidated(new FileCacheItemInvalidatedEventArgs(reason, isDirectory, invalidatedPaths.ToArray()));
			}
		}

		public static void RegisterDelegate(IFileCacheHelperDelegate @delegate)
		{
			lock (Delegates)
			{
				Delegates.Add(@delegate);
			}
		}

		public static void UnregisterDelegate(IFileCacheHelperDelegate @delegate)
		{
			lock (Delegates)
			{
				Delegates.Remove(@delegate);
			}
		}

		/// <summary>
		/// Delegates are called while the lock is held, so registering or unregistering waits until
		/// the notification loop finishes.
		/// </summary>
		private static void OnItemInvalidated(FileCacheItemInvalidatedEventArgs e)
		{
			lock (Delegates)
			{
				foreach (IFileCacheHelperDelegate @delegate in Delegates)
				{
					@delegate.OnItemInvalidated(e);
				}
			}
		}

		/// <summary>
		/// Tells delegates about a general invalidation without touching any cache; in this class
		/// it is reached only through NotifyInvalidated.
		/// </summary>
		private static void OnInvalidated()
		{
			lock (Delegates)
			{
				foreach (IFileCacheHelperDelegate @delegate in Delegates)
				{
					@delegate.OnInvalidated();
				}
			}
		}

		public static void NotifyInvalidated()
		{
			OnInvalidated();
		}

		/// <summary>
		/// Stores the value with the lifetime for its key and returns it, so callers can store and
		/// return in one statement.
		/// </summary>
		private static TValue AddOrUpdate<TValue>(string key, TimeLimitedKeyValueMemoryCache<string, TValue> cache, TValue value)
		{
			TimeSpan lifetimeSpan = GetLifetimeSpan(key);
			cache.AddOrUpdate(key, value, lifetimeSpan);
			return value;
		}

		/// <summary>
		/// Looks for a full cached entry for the path first and falls back to the parent's cached
		/// listing.
		/// </summary>
		private static bool TryGetMatchingEntry(string path, out FileSystemEntryInfo fileSystemEntry)
		{
			return FileSystemEntryInfoCache.TryGetValue(path, out fileSystemEntry) ||
				   TryGetMatchingEntryFromParent(path, out fileSystemEntry);
		}

		/// <summary>
		/// Splits the path into parent and file name, looks up the parent's cached listing and
		/// picks the entry whose FileName equals the name exactly; no listing means no match.
		/// SingleOrDefault throws if the listing holds two entries with that name.
		/// </summary>
		private static bool TryGetMatchingEntryFromParent(string path, out FileSystemEntryInfo fileSystemEntry)
		{
			string fileName = Path.GetFileName(path);
			var parentPath = global::Fenvivia.Common.IO.Path.GetUniformPath(Path.GetDirectoryName(path));
			List<FileSystemEntryInfo> parentFileSystemEntries;
			var hasMatch = DirectoryContentsCache.TryGetValue(parentPath, out parentFileSystemEntries);

			if (!hasMatch)
			{
				fileSystemEntry = null;
				return false;
			}

			fileSystemEntry = parentFileSystemEntries.SingleOrDefault(entry => entry.FileName == fileName);
			return fileSystemEntry != null;
		}

		private static TimeSpan GetLifetimeSpan(string path)
		{
			string uniformPath = global::Fenvivia.Common.IO.Path.GetUniformPath(path);
			// Takes the first registered directory whose key prefixes the path; when none does,
			// the default KeyValuePair has Value false and the 2 second default applies, while a
			// path under a high-latency directory gets 20 seconds.
			var kv = DirectoryIsNetworkDirectory.FirstOrDefault(q => uniformPath.StartsWith(q.Key));
			var isNetworkDirectory = kv.Value;
			if (isNetworkDirectory)
			{
				return NetworkEntryLifetimeSpan;
			}
			return DefaultEntryLifetimeSpan;
		}
	}
}
