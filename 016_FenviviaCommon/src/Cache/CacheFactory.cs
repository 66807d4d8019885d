using System.Collections.Generic;
using Newtonsoft.Json;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;

namespace Fenvivia.Common.Cache
{
    /// <summary>
    /// Creates every cache and keeps them, so they can be persisted or reset together. A persistent
    /// cache is stored in the settings storage under its name (protected when it is sensitive) and
    /// starts with the entries stored there.
    /// </summary>
    public static class CacheFactory
    {
        private static readonly List<ICacheStore> Caches = new List<ICacheStore>();

        public static KeyValueCache<TValue> CreateKeyValueCache<TValue>(CacheConfiguration configuration, Log log = null)
        {
            return Register(new KeyValueCache<TValue>(configuration, Load<TValue>(configuration), log));
        }

        public static KeyCache CreateKeyCache(CacheConfiguration configuration, Log log = null)
        {
            return Register(new KeyCache(configuration, Load<bool>(configuration), log));
        }

        public static TreeCache<TValue> CreateTreeCache<TValue>(CacheConfiguration configuration, Log log = null)
        {
            return Register(new TreeCache<TValue>(configuration, log));
        }

        /// <summary>
        /// Drops the expired entries of every cache and stores the persistent ones.
        /// </summary>
        public static void PersistCaches()
        {
            foreach (var cache in GetCaches())
            {
                cache.Cleanup();
                if (IsPersistent(cache.Configuration))
                {
                    SettingsStorage.Save(cache.Configuration.Name, JsonConvert.SerializeObject(cache.GetItems()), cache.Configuration.Sensitive);
                }
            }
        }

        public static void ResetCaches()
        {
            foreach (var cache in GetCaches())
            {
                cache.Reset();
            }
        }

        private static TCache Register<TCache>(TCache cache) where TCache : ICacheStore
        {
            lock (Caches)
            {
                Caches.Add(cache);
            }

            return cache;
        }

        private static List<ICacheStore> GetCaches()
        {
            lock (Caches)
            {
                return new List<ICacheStore>(Caches);
            }
        }

        private static bool IsPersistent(CacheConfiguration configuration) => configuration.Persistent && !string.IsNullOrEmpty(configuration.Name);

        private static List<Dictionary<string, TValue>> Load<TValue>(CacheConfiguration configuration)
        {
            if (!IsPersistent(configuration) || !SettingsStorage.Stored(configuration.Name))
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<List<Dictionary<string, TValue>>>(SettingsStorage.Load(configuration.Name, configuration.Sensitive));
            }
            catch (System.Exception e)
            {
                Log.Settings.Warn("Stored cache " + configuration.Name + " could not be read, starting empty.");
                Log.Settings.Warn(e);
                return null;
            }
        }
    }
}
