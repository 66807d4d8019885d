/*
 * Runs a factory once per key and returns the stored result on later calls; one static lock guards
 * both lookup and call, so callers for any key wait while a block runs.
 */
using System;

namespace Fenvivia.Common.Cache
{
    public static class Memoizer
    {
        private static readonly KeyValueCache<object> Cache = CacheFactory.CreateKeyValueCache<object>(new CacheConfiguration { Name = "CommonMemoizeCache" });
        private static readonly object Lock = new object();

        public static T Execute<T>(string key, Func<T> block)
        {
            lock (Lock)
            {
                if (Cache.TryGetValue(key, out var cachedResult))
                {
                    // A key reused with a different T fails this cast.
                    return (T)cachedResult;
                }

                // If block throws, nothing is stored and the next call runs it again.
                cachedResult = block();
                Cache.AddOrUpdate(key, cachedResult);
                return (T)cachedResult;
            }
        }

        public static void Remove(string key)
        {
            lock (Lock)
            {
                Cache.Remove(key);
            }
        }
    }
}
