/*
 * Keeps a two-way map between physical and virtual paths in two tree caches, one keyed by physical
 * path and one by virtual path, so each lookup direction is a single cache read. Mappings are
 * added in pairs and removed in pairs under one lock, so each entry in one cache has its mirror in
 * the other. The instance registers itself with FileCache, whose invalidation callbacks either
 * drop the mappings for the affected physical paths or clear both caches. GetInstance creates a
 * shared instance lazily.
 */
using System.Collections.Generic;
using Fenvivia.Common.Cache;
using Fenvivia.Common.IO;

/// <summary>
/// Represents a virtual file system cache.
/// </summary>
sealed class FileCacheCoordinator : IFileCacheDelegate
{
    /// <summary>
    /// volatile, so the double-checked read in GetInstance sees a fully constructed instance.
    /// </summary>
    private static volatile FileCacheCoordinator instance;
    private static readonly object syncRoot = new object();

    /// <summary>
    /// _configuration is a static field, so it is set before any instance field initializer runs,
    /// even though it is declared below.
    /// </summary>
    public TreeCache<string> ForwardCache = CacheFactory.CreateTreeCache<string>(_configuration, null);
    public TreeCache<string> ReverseCache = CacheFactory.CreateTreeCache<string>(_configuration, null);

    private static readonly CacheConfiguration _configuration = new CacheConfiguration { MaximumItems = 100000 };

    private readonly object globalSyncRoot = new object();

    /// <summary>
    /// Initializes a new instance of the <see cref="FileCacheCoordinator"/> class.
    /// </summary>
    public FileCacheCoordinator()
    {
        // Hands this object to FileCache as its IFileCacheDelegate.
        FileCache.RegisterDelegate(this);
    }

    /// <summary>
    /// Gets the default instance of <see cref="FileCacheCoordinator"/>.
    /// </summary>
    /// <returns>The default instance.</returns>
    public static FileCacheCoordinator GetInstance()
    {
        if (instance == null)
        {
            lock (syncRoot)
            {
                if (instance == null)
                {
                    instance = new FileCacheCoordinator();
                }
            }
        }

        return instance;
    }

    public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs e)
    {
        // Reasons in this list leave the mappings untouched; any other reason removes the mapping
        // of each physical path in the event from both caches.
        var reasonsToIgnore = new List<FileCacheItemInvalidatedReason>
        {
            FileCacheItemInvalidatedReason.Added,
            FileCacheItemInvalidatedReason.Modified,
            FileCacheItemInvalidatedReason.StateChanged,
            FileCacheItemInvalidatedReason.AttributesChanged,
            FileCacheItemInvalidatedReason.NamedStreamChanged,
            FileCacheItemInvalidatedReason.HardlinkChanged,
            FileCacheItemInvalidatedReason.SecurityChanged
        };

        //  Ignore update events.
        if (reasonsToIgnore.Contains(e.Reason))
            return;

        foreach (var physicalPath in e.PhysicalPaths)
        {
            InvalidatePath(physicalPath);
        }
    }

    public void OnInvalidated()
    {
        ResetCaches();
    }

    public void AddMapping(string physicalPath, string virtualPath)
    {
        // When global caching is off, nothing is stored, so later lookups miss.
        if (!FileCache.IsGlobalCachingEnabled)
        {
            return;
        }

        lock (globalSyncRoot)
        {
            ForwardCache.AddOrUpdate(physicalPath, virtualPath);
            ReverseCache.AddOrUpdate(virtualPath, physicalPath);
        }
    }

    public bool TryGetReverseMapping(string virtualPath, out string physicalPath)
    {
        lock (globalSyncRoot)
        {
            return ReverseCache.TryGetValue(virtualPath, out physicalPath);
        }
    }

    public bool TryGetForwardMapping(string physicalPath, out string virtualPath)
    {
        lock (globalSyncRoot)
        {
            return ForwardCache.TryGetValue(physicalPath, out virtualPath);
        }
    }

    public void AddMappingFlagged(string virtualPath, string physicalPath, bool flag)
    {
        ReplaceMappings(new List<string> {virtualPath}, new List<string> {physicalPath});
    }

    /// <summary>
    /// Each call removes whole pairs: a virtual path found in the reverse cache also takes its
    /// physical counterpart out of the forward cache, and the same holds for the physical paths.
    /// </summary>
    public void ReplaceMappings(List<string> virtualPaths, List<string> physicalPaths)
    {
        InvalidateReversePaths(virtualPaths);
        InvalidatePaths(physicalPaths);
    }

    public void InvalidatePath(string physicalPath)
    {
        if (physicalPath == null)
        {
            return;
        }

        InvalidatePaths(new List<string> {physicalPath});
    }

    public void InvalidateReversePath(string virtualPath)
    {
        if (virtualPath == null)
        {
            return;
        }

        InvalidateReversePaths(new List<string> {virtualPath});
    }

    public void InvalidatePaths(List<string> physicalPaths)
    {
        if (physicalPaths.Count == 0)
        {
            return;
        }

        Update(physicalPaths, ForwardCache, ReverseCache);
    }

    public void InvalidateReversePaths(List<string> virtualPaths)
    {
        if (virtualPaths.Count == 0)
        {
            return;
        }

        Update(virtualPaths, ReverseCache, ForwardCache);
    }

    /// <summary>
    /// Collects the matches first and removes them afterwards, all under one lock. Example: with
    /// forward A→V and reverse V→A, Update([A, B], forward, reverse) finds only A, so it removes A
    /// from forward and V from reverse; B is not cached and is skipped.
    /// </summary>
    private void Update(List<string> sourcePaths, TreeCache<string> currentCache, TreeCache<string> mirrorCache)
    {
        if (sourcePaths.Count == 0)
        {
            return;
        }

        lock (globalSyncRoot)
        {
            var currentPaths = new List<string>();
            var mirrorPaths = new List<string>();

            foreach (var sourcePath in sourcePaths)
            {
                if (!currentCache.TryGetValue(sourcePath, out var destinationPath))
                {
                    continue;
                }

                currentPaths.Add(sourcePath);
                mirrorPaths.Add(destinationPath);
            }

            Remove(currentCache, currentPaths);
            Remove(mirrorCache, mirrorPaths);
        }
    }

    private static void Remove(TreeCache<string> cache, List<string> paths)
    {
        if (paths.Count == 0)
        {
            return;
        }

        foreach (var path in paths)
        {
            cache.Remove(path);
        }
    }

    public void ResetCaches()
    {
        lock (globalSyncRoot)
        {
            ForwardCache.Reset();
            ReverseCache.Reset();
        }
    }
}
