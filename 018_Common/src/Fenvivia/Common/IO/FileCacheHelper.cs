/*
 * Keeps short-lived in-memory copies of file-system lookups (entry info, directory listings,
 * attributes and existence checks) for paths under directories that callers register with
 * EnableCachingForDirectory. Every lookup takes the caller's delegate that does the real
 * file-system work, and calls it directly when the path is not under a registered directory.
 * Otherwise each lookup checks its own cache first, then the cached listing of the parent
 * directory, and only then the delegate. Directory watchers call Invalidate, which drops entries
 * near the changed path and tells the registered IFileCacheHelperDelegate instances.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Fenvivia.Common.Cache.TimeLimited;
using Fenvivia.Common.Collections;
using Fenvivia.Common.Logging;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.IO
{
    public static class FileCacheHelper
    {
        /// <summary>
        /// Entry lifetimes are read by GetCacheTime on every store, so changing them affects
        /// entries added later. Paths under a directory flagged as high latency get the 20-second
        /// lifetime and all others get 2 seconds.
        /// </summary>
        public static TimeSpan DefaultEntryLifetimeSpan = TimeSpan.FromSeconds(2);
        public static TimeSpan NetworkEntryLifetimeSpan = TimeSpan.FromSeconds(20);
        public static TimeSpan DefaultCleanupWaitTimeSpan = TimeSpan.FromSeconds(60);
        public static bool IsGlobalCachingEnabled = true;

        /// <summary>
        /// The cleanup interval is passed once when these caches are built, so assigning
        /// DefaultCleanupWaitTimeSpan later does not change it. Static fields start in textual
        /// order, so the value is already set when these lines run.
        /// </summary>
        private static readonly TimeLimitedKeyValueMemoryCache<string, FileSystemEntryInfo> FileSystemEntryInfoCache = new TimeLimitedKeyValueMemoryCache<string, FileSystemEntryInfo>(DefaultCleanupWaitTimeSpan, "FileSystemEntryInfoCache");
        private static readonly TimeLimitedKeyValueMemoryCache<string, FileSystemEntryInfo[]> EnumerateCache = new TimeLimitedKeyValueMemoryCache<string, FileSystemEntryInfo[]>(DefaultCleanupWaitTimeSpan, "EnumerateCache");
        private static readonly TimeLimitedKeyValueMemoryCache<string, FileAttributes> GetFileAttributesCache = new TimeLimitedKeyValueMemoryCache<string, FileAttributes>(DefaultCleanupWaitTimeSpan, "GetFileAttributesCache");
        private static readonly TimeLimitedKeyValueMemoryCache<string, bool> FileExistsCache = new TimeLimitedKeyValueMemoryCache<string, bool>(DefaultCleanupWaitTimeSpan, "FileExistsCache");
        private static readonly TimeLimitedKeyValueMemoryCache<string, bool> DirectoryExistsCache = new TimeLimitedKeyValueMemoryCache<string, bool>(DefaultCleanupWaitTimeSpan, "DirectoryExistsCache");
        /// <summary>
        /// Keys are uniform directory paths; this map is what IsPathCachable tests a path against.
        /// </summary>
        private static readonly IConcurrentDictionary<string, AbstractDirectoryWatcher> RegisteredDirectoryWatchers = CollectionFactory.CreateConcurrentDictionary<string, AbstractDirectoryWatcher>();
        private static readonly IConcurrentDictionary<string, bool> LatencyPathToHighLatencyMap = CollectionFactory.CreateConcurrentDictionary<string, bool>();

        private static readonly List<IFileCacheHelperDelegate> RegisteredCacheDelegates = new List<IFileCacheHelperDelegate>();

        public static void EnableCachingForDirectory(string path, bool isRunningOnHighLatencyDirectory)
        {
            // Invalidate runs before the watcher is registered, so the path is not yet cachable;
            // the Enabled reason is what lets Invalidate skip its cachability check and still
            // clear and report the path.
            Invalidate(FileCacheItemInvalidatedReason.Enabled, true, path);

            var directoryPath = Path.GetUniformPath(path);

            Log.FileCache.Info("Enabling caching for directory '" + directoryPath + "'");

            var directoryWatcher = DirectoryWatcherFactory.GetOrCreateDirectoryWatcher(directoryPath);
            directoryWatcher.ItemChanged += DirectoryWatcherItemChanged;

            // Only once this entry exists do lookups for paths under the directory start using the
            // caches.
            RegisteredDirectoryWatchers.AddOrUpdate(directoryPath, directoryWatcher);
	        // This map is keyed by the uniform form of the path, as is the watcher map above.
	        LatencyPathToHighLatencyMap.AddOrUpdate(directoryPath, isRunningOnHighLatencyDirectory);

            Log.FileCache.Info("Enabled caching for directory '" + directoryPath + "'");
        }

        public static void DisableCachingForDirectory(string path)
        {
            // Invalidate must run before the watcher is removed below, because it skips any path
            // that IsPathCachable no longer accepts.
            Invalidate(FileCacheItemInvalidatedReason.Disabled, true, path);

            var directoryPath = Path.GetUniformPath(path);

            Log.FileCache.Info("Disabling caching for directory '" + directoryPath + "'");

            AbstractDirectoryWatcher directoryWatcher;
            var removed = RegisteredDirectoryWatchers.TryRemove(directoryPath, out directoryWatcher);

            // The handler is detached only if a watcher was registered under this exact uniform
            // path.
            if (removed)
            {
                directoryWatcher.ItemChanged -= DirectoryWatcherItemChanged;
            }

	        bool latencyPath;
	        LatencyPathToHighLatencyMap.TryRemove(directoryPath, out latencyPath);

            Log.FileCache.Info("Disabled caching for directory '" + directoryPath + "'");
        }

        private static void DirectoryWatcherItemChanged(object sender, FileSystemItemChangedEventArgs args)
        {
            // Events of unknown or plain change types fall back to ItemChanged.
            var reason = MapReasons(args.Type);

            Invalidate(reason, args.IsDirectory, args.PhysicalPath);
        }

        private static FileCacheItemInvalidatedReason MapReasons(FileSystemItemChangedType reason)
        {
            switch (reason)
            {
                case FileSystemItemChangedType.Created:
                    return FileCacheItemInvalidatedReason.ItemCreated;
                case FileSystemItemChangedType.Deleted:
                    return FileCacheItemInvalidatedReason.ItemDeleted;
                case FileSystemItemChangedType.Renamed:
                    return FileCacheItemInvalidatedReason.ItemMoved;
                default:
                    return FileCacheItemInvalidatedReason.ItemChanged;
            }
        }

        /// <summary>
        /// A hit in the entry cache wins; next comes the cached listing of the parent directory,
        /// and the delegate runs only if both miss. A null result is returned but not stored, so a
        /// missing entry is asked for again on the next call.
        /// </summary>
        internal static FileSystemEntryInfo GetFileSystemEntryInfo(string physicalPath, Func<FileSystemEntryInfo> getInfoDelegate)
        {
            var uniformPath = Path.GetUniformPath(physicalPath);
            FileSystemEntryInfo info;
            if (!IsPathCachable(uniformPath))
            {
                return getInfoDelegate();
            }

            var success = FileSystemEntryInfoCache.TryGetValue(uniformPath, out info);
            if (success)
            {
                return info;
            }

            // Passes the raw path, not the uniform one, so the file name compared in the parent
            // listing is taken as the caller wrote it.
            success = TryGetFileSystemEntryInfoFromGroupByParent(physicalPath, out info);
            if (!success)
            {
                info = getInfoDelegate();
            }
	        if (info != null)
	        {
                AddToCache(uniformPath, FileSystemEntryInfoCache, info);
	        }
	        return info;
        }
		
		private static bool IsPathCachable(string uniformPath)
		{
			// This matches the uniform path against each watched folder and the paths beneath it.
			return IsGlobalCachingEnabled && RegisteredDirectoryWatchers.Keys.Any(k => IsUnderDirectory(uniformPath, k));
		}

		/// <summary>
		/// Needs a separator right after the directory prefix. For directory "C:/data", the path
		/// "C:/data/x" matches, "C:/data" itself matches, but "C:/data2/x" fails because the next
		/// character is '2'.
		/// </summary>
		private static bool IsUnderDirectory(string uniformPath, string directory)
		{
			if (!uniformPath.StartsWith(directory))
			{
				return false;
			}
			if (uniformPath.Length == directory.Length || directory.EndsWith("/") || directory.EndsWith("\\"))
			{
				return true;
			}
			var next = uniformPath[directory.Length];
			return next == '/' || next == '\\';
		}

        internal static FileSystemEntryInfo[] EnumerateFileSystemInformation(string physicalPath, Func<FileSystemEntryInfo[]> getInfoDelegate)
        {
            var uniformPath = Path.GetUniformPath(physicalPath);
            if (!IsPathCachable(uniformPath))
            {
                return getInfoDelegate();
            }

            // The lifetime is chosen when the listing is first added, so a later change to the
            // latency map does not affect a listing already cached.
            var cacheTime = GetCacheTime(uniformPath);
            var result = EnumerateCache.GetOrAdd(uniformPath, getInfoDelegate, cacheTime);
            return result;
        }

        internal static FileAttributes GetAttributes(string physicalPath, Func<FileAttributes> getFileAttributesDelegate)
        {
            var uniformPath = Path.GetUniformPath(physicalPath);

            if (!IsPathCachable(uniformPath))
            {
                return getFileAttributesDelegate();
            }

            FileAttributes result;

            var success = GetFileAttributesCache.TryGetValue(uniformPath, out result);
            if (success)
            {
                return result;
            }

            FileSystemEntryInfo info;
            // This overload only reads the caches and never calls a delegate, so a miss there
            // falls through to the attribute delegate below.
            success = GetFileSystemEntryInfo(uniformPath, out info);
            if (success)
            {
                result = info.Attributes;
            }
            else
            {
                result = getFileAttributesDelegate();
            }
            return AddToCache(uniformPath, GetFileAttributesCache, result);
        }

        /// <summary>
        /// A null path yields false without calling the delegate.
        /// </summary>
        internal static bool GetFileExists([CanBeNull] string physicalPath, Func<bool> fileExistsDelegate)
        {
            if (physicalPath == null)
            {
                return false;
            }

            var uniformPath = Path.GetUniformPath(physicalPath);
            if (!IsPathCachable(uniformPath))
            {
                return fileExistsDelegate();
            }

            bool result;

            var success = FileExistsCache.TryGetValue(uniformPath, out result);
            if (success)
            {
                return result;
            }

            FileSystemEntryInfo info;
            success = GetFileSystemEntryInfo(uniformPath, out info);
            if (success)
            {
                // A cached entry that is a directory counts as "file does not exist".
                result = !info.IsDirectory;
            }
            else
            {
                result = fileExistsDelegate();
            }

            // Only positive results are stored; a false answer calls the delegate again on every
            // request until the file appears.
            if (result)
            {
                AddToCache(uniformPath, FileExistsCache, true);
            }

            return result;
        }

        internal static bool GetDirectoryExists([CanBeNull] string physicalPath, Func<bool> directoryExistsDelegate)
        {
            if (physicalPath == null)
            {
                return false;
            }

            var uniformPath = Path.GetUniformPath(physicalPath);
            if (!IsPathCachable(uniformPath))
            {
                return directoryExistsDelegate();
            }

            bool result;

            var success = DirectoryExistsCache.TryGetValue(uniformPath, out result);
            if (success)
            {
                return result;
            }

            FileSystemEntryInfo info;
            success = GetFileSystemEntryInfo(uniformPath, out info);
            if (success)
            {
                result = info.IsDirectory;
            }
            else
            {
                result = directoryExistsDelegate();
            }

            // As with files, only a positive answer is cached.
            if (result)
            {
                AddToCache(uniformPath, DirectoryExistsCache, true);
            }

            return result;
        }

        /// <summary>
        /// For each cachable path, every cache entry whose uniform key starts with the path's
        /// parent directory is removed, so siblings and the parent's own listing are dropped too.
        /// For "C:/a/b.txt" the prefix is "C:/a", which clears "C:/a" and "C:/a/c". Delegates get
        /// one event that lists only the paths actually processed.
        /// </summary>
        public static void Invalidate(FileCacheItemInvalidatedReason reason, bool? isDirectory, params string[] pathsToInvalidate)
        {
            var invalidatedItems = new List<string>();
            foreach (var itemToInvalidate in pathsToInvalidate)
            {
                if (reason != FileCacheItemInvalidatedReason.Enabled)
                {
                    if (!IsPathCachable(Path.GetUniformPath(itemToInvalidate)))
                    {
                        continue;
                    }
                }

                var dir = Path.GetDirectoryName(Path.GetUniformPath(itemToInvalidate));

                Func<string, bool> pathsConditions = (key) => Path.GetUniformPath(key).StartsWith(dir);
                FileSystemEntryInfoCache.Remove(pathsConditions);
                EnumerateCache.Remove(pathsConditions);
                GetFileAttributesCache.Remove(pathsConditions);
                FileExistsCache.Remove(pathsConditions);
                DirectoryExistsCache.Remove(pathsConditions);

                invalidatedItems.Add(itemToInvalidate);
            }

            // When none of the paths was cachable, no event is raised.
            if (invalidatedItems.Count > 0)
            {
                NotifyItemInvalidated(new FileCacheItemInvalidatedEventArgs(reason, isDirectory, invalidatedItems.ToArray()));
            }
        }

        public static void RegisterDelegate(IFileCacheHelperDelegate @delegate)
        {
            lock (RegisteredCacheDelegates)
            {
                RegisteredCacheDelegates.Add(@delegate);
            }
        }

        public static void UnregisterDelegate(IFileCacheHelperDelegate @delegate)
        {
            lock (RegisteredCacheDelegates)
            {
                RegisteredCacheDelegates.Remove(@delegate);
            }
        }

        /// <summary>
        /// Callbacks run in registration order while the list lock is held.
        /// </summary>
        private static void NotifyItemInvalidated(FileCacheItemInvalidatedEventArgs e)
        {
            lock (RegisteredCacheDelegates)
            {
                foreach (var @delegate in RegisteredCacheDelegates)
                {
                    @delegate.OnItemInvalidated(e);
                }
            }
        }

        private static void NotifyDelegatesInvalidated()
        {
            lock (RegisteredCacheDelegates)
            {
                foreach (var @delegate in RegisteredCacheDelegates)
                {
                    @delegate.OnInvalidated();
                }
            }
        }

        /// <summary>
        /// Only notifies delegates; none of the caches is cleared here.
        /// </summary>
        public static void NotifyInvalidated()
        {
            NotifyDelegatesInvalidated();
        }

        private static TValue AddToCache<TValue>(string uniformPath, TimeLimitedKeyValueMemoryCache<string, TValue> cache, TValue value)
        {
            // Paths containing this fragment, in any letter case, are never stored; the value is
            // still handed back to the caller.
            if (uniformPath.ToLower().Contains("prefs/public/viewuser"))
            {
                return value;
            }
            var keepTime = GetCacheTime(uniformPath);
            cache.AddOrUpdate(uniformPath, value, keepTime);
            return value;
        }

        private static bool GetFileSystemEntryInfo(string uniformPath, out FileSystemEntryInfo info)
        {
            // The entry cache is tried before the parent listing; the second lookup runs only if
            // the first misses.
            return FileSystemEntryInfoCache.TryGetValue(uniformPath, out info) || TryGetFileSystemEntryInfoFromGroupByParent(uniformPath, out info);
        }

        private static bool TryGetFileSystemEntryInfoFromGroupByParent(string physicalPath, out FileSystemEntryInfo info)
        {
            var fileName = Path.GetFileName(physicalPath);
            var parentDirectory = Path.GetDirectoryName(physicalPath);
            // The parent's listing is cached under its uniform path by
            // EnumerateFileSystemInformation, so the key is normalized before the lookup.
            var uniformParent = Path.GetUniformPath(parentDirectory);

            FileSystemEntryInfo[] parentInfos;
            if (!EnumerateCache.TryGetValue(uniformParent, out parentInfos))
            {
                info = null;
                return false;
            }
            // SingleOrDefault throws InvalidOperationException if two listed entries share the
            // name; no match gives null and false.
            info = parentInfos.SingleOrDefault(x => x.NameUniform == fileName);
            return info != null;
        }

        private static TimeSpan GetCacheTime(string uniformPath)
        {
            // The first registered directory whose key prefixes the path decides. With no match,
            // FirstOrDefault yields a default pair whose Value is false, so the 2-second lifetime
            // applies.
            var pathIsOnLatencyDir = LatencyPathToHighLatencyMap.FirstOrDefault(x => uniformPath.StartsWith(x.Key)).Value;
            return pathIsOnLatencyDir ? NetworkEntryLifetimeSpan : DefaultEntryLifetimeSpan;
        }
    }

    /// <summary>
    /// Receives notice when cached items are dropped through Invalidate, or when NotifyInvalidated
    /// is called for a general invalidation.
    /// </summary>
    public interface IFileCacheHelperDelegate
    {
        void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args);
        void OnInvalidated();
    }
}
