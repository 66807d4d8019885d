/*
 * Declares the reasons a cache entry can leave a cache, and a resettable store contract with
 * cleanup and item listing.
 */
using System.Collections.Generic;
using Fenvivia.Common;
using Fenvivia.Common.Cache;

internal enum CacheEvictionReason
{
    EvictedItemLimit = 0,
    EvictedExpiration = 1,
    RemoveCall = 2,
    Reset = 3
}

internal interface ICacheStore : IResettable
{
    CacheConfiguration Configuration { get; }

    void Cleanup();

    List<Dictionary<string, object>> GetItems();
}
