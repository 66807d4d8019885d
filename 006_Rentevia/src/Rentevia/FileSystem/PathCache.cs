/*
 * Keeps a two-way, case-insensitive map between physical and virtual paths in one process-wide
 * instance reached through Current. AddPath records a pair in both dictionaries at once, and the
 * Contains and TryGet methods look up either side under one shared lock, with keys lowercased on
 * every write and read. Invalidation comes from callers or from FileCacheHelper, which calls
 * OnItemInvalidated and OnInvalidated once the constructor has registered the instance. Removing a
 * path also removes its partner on the other side, and in directory mode every key under it.
 */
using Fenvivia.Common.Exceptions;
using Fenvivia.Common.IO;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Rentevia.FileSystem
{
    /// <summary>
    /// This class caches the known virtual and physical paths and provides lookups
    /// from both sides. It is designed to minimize looking up a virtual path.
    /// </summary>
    class PathCache : IFileCacheHelperDelegate
    {
        /// <summary>
        /// Volatile so that the unlocked first check in Current reads the instance that another
        /// thread wrote inside the lock.
        /// </summary>
        private static volatile PathCache singleton;

        /// <summary>
        /// We should use a super fast Dictionary (NOT AlphaFS dictionary because
        /// it has a globle lock). Thanks to this article:
        /// http://www.codeproject.com/Articles/9687/A-Faster-Dictionary
        /// </summary>
        public Dictionary<string, string> PhysicalToVirtualPathMapping = new Dictionary<string, string>();

        /// <summary>
        /// We should use a super fast Dictionary (NOT AlphaFS dictionary because
        /// it has a globle lock). Thanks to this article:
        /// http://www.codeproject.com/Articles/9687/A-Faster-Dictionary
        /// </summary>
        public Dictionary<string, string> VirtualToPhysicalPathMapping = new Dictionary<string, string>();

        /// <summary>
        /// Guards both dictionaries together, so a pair is added or removed as one unit.
        /// </summary>
        private readonly object _lock = new object();


        public PathCache()
        {
            // Each new instance registers itself here, so it receives invalidation callbacks from
            // FileCacheHelper.
            FileCacheHelper.RegisterDelegate(this);
        }

        /// <summary>
        /// Singleton handling. ALWAYS USE THIS!
        /// </summary>
        private static readonly object padlock = new object();
        public static PathCache Current
        {
             get
             {
                // The outer test skips the lock once the instance exists. The inner test stops two
                // threads that both saw null from creating two instances.
                if (PathCache.singleton == null)
                {
                    lock (padlock)
                    {
                        if (PathCache.singleton == null)
                        {
                            singleton = new PathCache();
                        }
                    }
                }
                return singleton;
            }
        }

        public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
        {
            // We don't want to cache the RenteviaFSQueryDirectory command
            // because in the past this lead to a bug during drag and drop, where
            // cached data was used.
            var doNotCacheTheseCommands = new List<FileCacheItemInvalidatedReason>()
            {   FileCacheItemInvalidatedReason.RenteviaFileSystemCreateDirectory,
                FileCacheItemInvalidatedReason.RenteviaFileSystemQueryDirectory,
                FileCacheItemInvalidatedReason.RenteviaFileSystemRename,
                FileCacheItemInvalidatedReason.RenteviaFileSystemDelete,
                FileCacheItemInvalidatedReason.RenteviaFileSystemSetBasicInfo,
                FileCacheItemInvalidatedReason.RenteviaFileSystemOpen,
                FileCacheItemInvalidatedReason.RenteviaFileSystemSetEndOfFile
            };
            // For the listed reasons the event is ignored and nothing is removed. Any other reason
            // removes each reported physical path and its virtual partner.
            if (doNotCacheTheseCommands.Contains(args.Reason)) return;

            foreach (string physicalPath in args.PhysicalPaths)
            {
                InvalidatePhysicalPath(physicalPath, args.IsDirectory);
            }
        }

        public void OnInvalidated()
        {
            Invalidate();
        }


        public void AddPath(string physicalPath, string virtualPath)
        {
            // When global caching is off nothing is recorded, so later lookups miss.
            if (!Fenvivia.Common.IO.FileCacheHelper.IsGlobalCachingEnabled) return;

            lock (_lock)
            {
                // Keys are lowercased and values keep their case. AddPath("C:\Data\A.txt",
                // "\Share\A.txt") stores "c:\data\a.txt" -> "\Share\A.txt" and "\share\a.txt" ->
                // "C:\Data\A.txt". Re-adding a path with a new partner overwrites that side's
                // entry, but the old partner's entry stays in the other dictionary.
                PhysicalToVirtualPathMapping[physicalPath.ToLower()] = virtualPath;
                VirtualToPhysicalPathMapping[virtualPath.ToLower()] = physicalPath;
            }
        }

        public bool ContainsVirtualPath(string path)
        {
            // Returns false when global caching is off, unlike ContainsPhysicalPath and the TryGet
            // methods, which read the dictionaries regardless of that setting.
            if (!Fenvivia.Common.IO.FileCacheHelper.IsGlobalCachingEnabled) return false;

            lock (_lock)
            {
                return VirtualToPhysicalPathMapping.ContainsKey(path.ToLower());
            }
        }
        public bool ContainsPhysicalPath(string path)
        {
            lock (_lock)
            {
                return PhysicalToVirtualPathMapping.ContainsKey(path.ToLower());
            }
        }

        public bool TryGetPhysicalPath(string virtualPath, out string physicalPath)
        {
            lock (_lock)
            {
                // The lookup ignores case only because keys were lowercased on insert. The
                // returned value keeps the case it was added with.
                return VirtualToPhysicalPathMapping.TryGetValue(virtualPath.ToLower(), out physicalPath);
            }
        }

        public bool TryGetVirtualPath(string physicalPath, out string virtualPath)
        {
            lock (_lock)
            {
                return PhysicalToVirtualPathMapping.TryGetValue(physicalPath.ToLower(), out virtualPath);
            }
        }


        public void InvalidatePaths(string virtualPath, string physicalPath, bool isDirectory = true)
        {
            InvalidatePaths(new List<string> { virtualPath }, new List<string> { physicalPath }, isDirectory);
        }

        public void InvalidatePaths(List<string> virtualPaths, List<string> physicalPaths, bool isDirectory = true)
        {
            InvalidateVirtualPaths(virtualPaths, isDirectory);
            InvalidatePhysicalPaths(physicalPaths, isDirectory);
        }


        public void InvalidatePhysicalPath(string path, bool isDirectory = true)
        {
            // A null path is ignored here. The list overloads have no such check.
            if (path == null) return;

            InvalidatePhysicalPaths(new List<string> { path }, isDirectory);
        }

        public void InvalidateVirtualPath(string path, bool isDirectory = true)
        {
            if (path == null) return;

            InvalidateVirtualPaths(new List<string> { path }, isDirectory);
        }

        public void InvalidatePhysicalPaths(List<string> paths, bool isDirectory = true)
        {
            if (paths.Count == 0) return;

            // The physical side is primary here: the given paths are looked up among physical
            // keys, and their virtual partners are removed from the other map.
            InvalidatePaths(paths, isDirectory, PhysicalToVirtualPathMapping, VirtualToPhysicalPathMapping);
        }

        public void InvalidateVirtualPaths(List<string> paths, bool isDirectory = true)
        {
            if (paths.Count == 0) return;

            InvalidatePaths(paths, isDirectory, VirtualToPhysicalPathMapping, PhysicalToVirtualPathMapping);
        }

        /// <summary>
        /// A path is removed only if it is present in primary, together with its mapped value from
        /// second. A path that is not itself cached removes nothing, including entries under it in
        /// directory mode.
        /// </summary>
        private void InvalidatePaths(List<string> paths, bool isDirectory, Dictionary<string, string> primary, Dictionary<string, string> second)
        {
            if (paths.Count == 0) return;

            lock (_lock)
            {
                List<string> removedPrimaryKeys = new List<string>();
                List<string> removedSecondKeys = new List<string>();

                foreach (var path in paths)
                {
                    // The path keeps its original case for removal. The found value x becomes the
                    // partner key for the other dictionary, so virtual "\share\a.txt" yields
                    // "C:\Data\A.txt".
                    if (primary.TryGetValue(path.ToLower(), out string x))
                    {
                        removedPrimaryKeys.Add(path);
                        removedSecondKeys.Add(x);
                    }
                }

                // Both removals run within one lock hold, so readers never see one side removed
                // without the other.
                InvalidatePathMapping(primary, removedPrimaryKeys, isDirectory);
                InvalidatePathMapping(second, removedSecondKeys, isDirectory);
            }
        }

        private void InvalidatePathMapping(Dictionary<string, string> mapping, List<string> paths, bool isDirectory)
        {
            if (paths.Count == 0) return;

            // Directory mode removes every key for which Path.IsParentOrEqual(path, key) returns
            // true. Keys are collected first because a Dictionary cannot be changed while its Keys
            // are being enumerated.
            if (isDirectory)
            {
                var keysToDelete = new List<string>();
                foreach (var mappingKey in mapping.Keys)
                {
                    foreach (var path in paths)
                    {
                        if (Path.IsParentOrEqual(path, mappingKey))
                        {
                            // A key that matches several paths is added more than once. The extra
                            // Remove calls simply return false.
                            keysToDelete.Add(mappingKey);
                        }
                    }
                }

                foreach (var deleteKey in keysToDelete)
                {
                    mapping.Remove(deleteKey);
                }
            }
            else
            {
                foreach (var path in paths)
                {
                    // File mode removes only the exact key, lowercased to match how keys are
                    // stored.
                    mapping.Remove(path.ToLower());
                }
            }
        }

        /// <summary>
        /// Clears both maps at once. OnInvalidated also leads here.
        /// </summary>
        public void Invalidate()
        {
            lock (_lock)
            {
                PhysicalToVirtualPathMapping.Clear();
                VirtualToPhysicalPathMapping.Clear();
            }
        }
    }
}
