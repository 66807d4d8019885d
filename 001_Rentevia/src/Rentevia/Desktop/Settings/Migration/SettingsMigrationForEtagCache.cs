/*
 * Moves ETag entries out of a protected settings entry into SecEtagCache. IsRequired unprotects
 * the stored text and looks for the entry list's key. Run parses the JSON, copies every complete
 * entry into the cache, and persists the caches. It then saves the object back without the list.
 * Any failure is logged and swallowed, so the migration never throws.
 */
using Newtonsoft.Json.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Desktop.Settings.Migration
{
    public class SettingsMigrationForEtagCache : ISettingsMigration
    {
        public void Run()
        {
            try
            {
                var protectedSetting = SettingsStorage.Load(df.aof(1695646134), false);
                var databaseItem = ProtectedData.Unprotect(protectedSetting, true);
                Log.Settings.Info("Content of EtagCache read, length: " + (databaseItem?.Length ?? 0), null);

                var settingsObject = JObject.Parse(databaseItem);
                var foo = settingsObject[df.aof(1695634672)].ToObject<System.Collections.Generic.Dictionary<string, EtagCacheEntry>>();
                foreach (var entry in foo)
                {
                    // An entry missing its key, ETag, content or headers is logged and skipped,
                    // not copied.
                    if (entry.Key == null || entry.Value == null || entry.Value.Etag == null || entry.Value.ContentString == null || entry.Value.Headers == null)
                    {
                        Log.Settings.Warn("Failed to parse old ETag entry, removing it.", null);
                        continue;
                    }
                    SecEtagCache.Current.CacheResource(entry.Key, entry.Value.Etag, entry.Value.ContentString, entry.Value.Headers);
                }

                // Caches are written before the list is dropped from the settings, so the entries
                // are stored before their source goes away.
                CacheFactory.PersistCaches();

                settingsObject.Remove(df.aof(1695634672));

                SettingsStorage.Remove(df.aof(1695646134));
                try
                {
                    SettingsStorage.Save(df.aof(1695646134), settingsObject.ToString(), true);
                }
                catch
                {
                    SettingsStorage.Save(df.aof(1695646134), protectedSetting, false);
                    throw;
                }
            }
            catch (System.Exception e)
            {
                Log.Settings.Error(e);
            }
        }

        public bool IsRequired()
        {
            if (SettingsStorage.Stored(df.aof(1695646134)))
            {
                var settingsObject = ProtectedData.Unprotect(SettingsStorage.Load(df.aof(1695646134), false), true);
                // Contains is a substring test on the raw text, not a JSON key lookup.
                return settingsObject != null && settingsObject.Contains(df.aof(1695634672));
            }

            return false;
        }
    }
}
