/*
 * Keeps a two-way map between physical paths and aliases: ForwardCache maps path to alias and
 * ReverseCache maps alias to path, and entries are removed from both directions together. Each
 * instance registers with FileCache when it is built, so invalidation events prune affected paths
 * and a full invalidation resets both caches. All adds, lookups, removals and resets take
 * syncRoot.
 */
using System.Collections.Generic;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

internal sealed class PathMappingCache : IFileCacheDelegate
{
    /// <summary>
    /// Volatile so that the unlocked first check in GetInstance sees the latest published instance.
    /// </summary>
    private static volatile PathMappingCache instance;
    private static readonly object instanceLock = new object();
    private static readonly CacheConfiguration cacheConfiguration = new CacheConfiguration
    {
        MaximumItems = 100000,
    };
    public TreeCache<string> ForwardCache = CacheFactory.CreateTreeCache<string>(cacheConfiguration, (Log) null);
    public TreeCache<string> ReverseCache = CacheFactory.CreateTreeCache<string>(cacheConfiguration, (Log) null);
    private readonly object syncRoot = new object();

    public PathMappingCache()
    {
        FileCache.RegisterDelegate(this);
    }

    public static PathMappingCache GetInstance()
    {
        if (instance == null)
            lock (instanceLock)
            {
                if (instance == null)
                    instance = new PathMappingCache();
            }
        return instance;
    }

    public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
    {
        // Reasons in this list leave mappings in place; any other reason removes the forward
        // mapping of each physical path and the reverse entry of its alias.
        if (new List<FileCacheItemInvalidatedReason>
            {
                FileCacheItemInvalidatedReason.AttributesChanged,
                FileCacheItemInvalidatedReason.FileContentChanged,
                FileCacheItemInvalidatedReason.FileFlushed,
                FileCacheItemInvalidatedReason.FileLengthChanged,
                FileCacheItemInvalidatedReason.ItemCreated,
                FileCacheItemInvalidatedReason.ItemCopied,
                FileCacheItemInvalidatedReason.TimesChanged,
            }.Contains(args.Reason))
            return;
        foreach (string str in args.PhysicalPaths)
            InvalidatePath(str);
    }

    public void OnInvalidated()
    {
        Reset();
    }

    public void AddMapping(string path, string alias)
    {
        // With global caching off nothing is stored, so later lookups miss.
        if (!FileCache.IsGlobalCachingEnabled)
            return;
        lock (syncRoot)
        {
            string oldAlias;
            string oldPath;
            // Drops the old alias's reverse entry only if it still points back to this path. With
            // P→A1 and A1→P, AddMapping(P, A2) removes A1 and leaves P→A2 and A2→P; if A1 already
            // maps to Q, that entry stays.
            if (ForwardCache.TryGetValue(path, out oldAlias) && oldAlias != alias && ReverseCache.TryGetValue(oldAlias, out oldPath) && oldPath == path)
                ReverseCache.Remove(oldAlias);
            ForwardCache.AddOrUpdate(path, alias);
            ReverseCache.AddOrUpdate(alias, path);
        }
    }

    public bool TryGetReverseMapping(string alias, out string path)
    {
        lock (syncRoot)
        {
            return ReverseCache.TryGetValue(alias, out path);
        }
    }

    public bool TryGetForwardMapping(string path, out string alias)
    {
        lock (syncRoot)
        {
            return ForwardCache.TryGetValue(path, out alias);
        }
    }

    public void InvalidateMapping(string alias, string path)
    {
        InvalidateMappings(new List<string>
        {
            alias,
        }, new List<string>
        {
            path,
        });
    }

    public void InvalidateMappings(List<string> aliases, List<string> paths)
    {
        // Aliases are removed before paths, and each removal takes the lock separately.
        InvalidateAliases(aliases);
        InvalidatePaths(paths);
    }

    public void InvalidatePath(string path)
    {
        if (path == null)
            return;
        InvalidatePaths(new List<string>
        {
            path,
        });
    }

    public void InvalidateAlias(string alias)
    {
        if (alias == null)
            return;
        InvalidateAliases(new List<string>
        {
            alias,
        });
    }

    public void InvalidatePaths(List<string> paths)
    {
        if (paths.Count == 0)
            return;
        // Paths are forward keys, so their aliases are removed from ReverseCache.
        InvalidateEntries(paths, ForwardCache, ReverseCache);
    }

    public void InvalidateAliases(List<string> aliases)
    {
        if (aliases.Count == 0)
            return;
        // Aliases are reverse keys, so their paths are removed from ForwardCache.
        InvalidateEntries(aliases, ReverseCache, ForwardCache);
    }

    /// <summary>
    /// Skips keys that are absent from the source cache; for each key that is present, the key
    /// leaves the source cache and its mapped value leaves the target cache. For example, keys [P1,
    /// P2] with only P1→A1 cached removes P1 from the forward cache and A1 from the reverse cache.
    /// </summary>
    private void InvalidateEntries(List<string> keys, TreeCache<string> sourceCache, TreeCache<string> targetCache)
    {
        if (keys.Count == 0)
            return;
        lock (syncRoot)
        {
            List<string> sourceKeys = new List<string>();
            List<string> targetKeys = new List<string>();
            foreach (string key in keys)
            {
                string value;
                if (sourceCache.TryGetValue(key, out value))
                {
                    sourceKeys.Add(key);
                    targetKeys.Add(value);
                }
            }
            RemoveKeys(sourceCache, sourceKeys);
            RemoveKeys(targetCache, targetKeys);
        }
    }

    private static void RemoveKeys(TreeCache<string> cache, List<string> keys)
    {
        if (keys.Count == 0)
            return;
        foreach (string key in keys)
            cache.Remove(key);
    }

    public void Reset()
    {
        lock (syncRoot)
        {
            ForwardCache.Reset();
            ReverseCache.Reset();
        }
    }
}
