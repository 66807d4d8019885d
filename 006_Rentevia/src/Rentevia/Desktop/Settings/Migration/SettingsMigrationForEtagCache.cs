/*
 * Copies ETag cache entries from the protected "KeyServerSettings" setting into SecEtagCache and
 * persists the caches. It then replaces the stored setting with the default KeyServerSettings.
 * IsRequired is true only when the unprotected stored text contains "EtagCache". Any failure in
 * Run is logged and not rethrown.
 */
using System.Collections.Generic;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Newtonsoft.Json.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Desktop.Settings.Migration
{
	[UsedImplicitly]
	public class SettingsMigrationForEtagCache : ISettingsMigration
	{
		public void Run()
		{
			try
			{
				Log.Settings.Info($"Running {nameof(SettingsMigrationForEtagCache)}");

				var protectedSetting = SettingsStorage.Load("KeyServerSettings", false);
				var serializedSetting = ProtectedData.Unprotect(protectedSetting, true);

				Log.Settings.Info($"Serialized Setting length: {serializedSetting?.Length}");

				var jsonObject = JObject.Parse(serializedSetting);

				var deserializedEtagCache = jsonObject["EtagCache"].ToObject<Dictionary<string, EtagCacheEntry>>();

				foreach (var keyValuePair in deserializedEtagCache)
				{
					SecEtagCache.Current.CacheResource(keyValuePair.Key, keyValuePair.Value.Etag, keyValuePair.Value.ContentString, keyValuePair.Value.Headers); 
				}

				// Persisting before the old setting is removed puts the copied entries in storage
				// before their source is deleted.
				CacheFactory.PersistCaches();

				var keyServerSettings = DefaultRenteviaSettings.Instance.KeyServerSettings;
				SettingsStorage.Remove("KeyServerSettings");
				try
				{
					SettingsStorage.Save(keyServerSettings);
				}
				catch
				{
					// If saving the replacement fails, the original protected data is written back
					// so the setting is not lost. The rethrown exception then reaches the outer
					// catch, which logs it.
					SettingsStorage.Save("KeyServerSettings", protectedSetting, false);
					throw;
				}
			}
			catch (System.Exception e)
			{
				Log.Settings.Error(e);
			}
		}

		public int ExecutionIndex { get; } = 2;

		public bool IsRequired()
		{
			if (SettingsStorage.Stored("KeyServerSettings"))
			{
				var serializedSetting = ProtectedData.Unprotect(SettingsStorage.Load("KeyServerSettings", false), true);
				if (serializedSetting != null && serializedSetting.Contains("EtagCache"))
				{
					return true;
				}
			}

			return false;
		}
	}
}
