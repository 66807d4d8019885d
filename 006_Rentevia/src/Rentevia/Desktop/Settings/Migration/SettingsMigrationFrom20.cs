/*
 * Migrates settings from up to three legacy stores into DefaultRenteviaSettings.Instance:
 * "BcSettings" JSON, "BcOfflineSettings" JSON holding a base64 BSON token blob, and
 * "configuration" JSON whose "_metadata" entries seed SecEtagCache. IsRequired asks three detector
 * methods whether any store is present. Run reads each present store into nullable locals and then
 * removes all three stores, whether or not parsing succeeded. Only values that were found then
 * overwrite the current settings. Each store is parsed inside its own try/catch, so a corrupt
 * store leaves its own values null without stopping the others.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Rentevia.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Bson;
using Newtonsoft.Json.Linq;
using Fenvivia.Common;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Desktop.Settings.Migration
{
	/// <summary>
	/// ExecutionIndex 0 puts this migration at the front of the ascending order used by
	/// SettingsMigrationService.
	/// </summary>
	public class SettingsMigrationFrom20 : ISettingsMigration
	{
		#region ISettingsMigration Members

		/// <summary>
		/// Checks the detectors in a fixed order and stops at the first hit. Any exception, for
		/// example from loading a store, yields false, so the service then skips Run.
		/// </summary>
		public bool IsRequired()
		{
			try
			{
				if (isV2SettingsStored())
					return true;

				if (isOldKeyServer())
					return true;

				if (isV1SettingsStored())
					return true;

				return false;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public void Run()
		{
			try
			{
				Log.Settings.Info("[SettingsMigrationFrom20] Start migration");

				// Null means "not found"; the apply phase at the end only writes non-null values,
				// so defaults survive for anything missing.
				string passphraseKeyStr = null;
				string userId = null;
				string userEmail = null;
				bool? showAdvancedSettings = null;
				bool? checkForUpdates = null;
				bool? collectAnalytics = null;

				if (isV2SettingsStored())
				{
					var json = SettingsStorage.Load("BcSettings", false);
					Log.Settings.Info("[SettingsMigrationFrom20] V2 settings found");
					try
					{
						var jObject = JObject.Parse(json);

						var keyStrEnc = jObject.Value<string>("SecurityStorage.KeyStr");
						if (keyStrEnc != null)
						{
							// The stored key is base64 of protected bytes; it is unprotected and
							// re-encoded as base64 to become PassphraseKeyString.
							var keyEnc = Convert.FromBase64String(keyStrEnc);
							var keyDec = ProtectedData.Unprotect(keyEnc, true);
							passphraseKeyStr = Convert.ToBase64String(keyDec);
						}

						userId = jObject.Value<string>("SecurityStorage.UserId");
						userEmail = jObject.Value<string>("SecurityStorage.UserEmail");

						// Value<bool?> yields null for a missing property, which keeps the
						// corresponding setting untouched later.
						showAdvancedSettings = jObject.Value<bool?>("SecurityStorage.AdvancedSettingsVisibility");
						jObject.Value<string>("SecurityStorage.AdvancedSettingsVisible");
						checkForUpdates = jObject.Value<bool?>("SecurityStorage.CheckForUpdates");
						collectAnalytics = jObject.Value<bool?>("SecurityStorage.CollectAnalytics");
					}
					catch (Exception e)
					{
						// A failure mid-parse keeps fields already read; for example, a failing
						// Unprotect leaves userId and all later fields null.
						Log.Settings.Error(e);
					}
				}

				string localKeyFilePath = null;
				string accessToken = null;
				string refreshToken = null;
				bool? showStayLoggedInMessage = null;

				if (isOldKeyServer())
				{
					var json = SettingsStorage.Load("BcOfflineSettings", false);
					Log.Settings.Info("[SettingsMigrationFrom20] V2 old offline settings found");
					try
					{
						var bObject = JObject.Parse(json);

						showStayLoggedInMessage = bObject.Value<bool?>("ShowStayLoggedInMessage");
						localKeyFilePath = bObject.Value<string>("LocalKeyFilePath");

						// AccessToken holds base64 of a BSON document carrying both tokens. If it
						// is missing, FromBase64String throws on null and the catch runs, but the
						// flag and path read above are kept.
						var accessTokenEnc = bObject.Value<string>("AccessToken");
						var accessTokenRaw = Convert.FromBase64String(accessTokenEnc);

						using (var accessTokenStream = new MemoryStream(accessTokenRaw))
						using (var reader = new BsonReader(accessTokenStream))
						{
							var serializer = new JsonSerializer();
							var keyServerToken = serializer.Deserialize<JToken>(reader);

							accessToken = keyServerToken?.Value<string>("AccessToken");
							refreshToken = keyServerToken?.Value<string>("RefreshToken");
						}
					}
					catch (Exception e)
					{
						Log.Settings.Error(e);
					}
				}

				// Maps each metadata key to a pair of (unprotected "answer", "question" text
				// without "et=").
				var cachedEtags = new Dictionary<string, KeyValuePair<string, string>>();

				if (isV1SettingsStored())
				{
					var json = SettingsStorage.Load("configuration", false);
					Log.Settings.Info("[SettingsMigrationFrom20] V1 settings found");

					try
					{
						var jObject = JObject.Parse(json);

						var metadata = jObject.Value<JObject>("_metadata");
						// Property names are copied to a list first. Each name becomes the
						// resource key passed to CacheResource.
						var keys = metadata.Properties().Select(s => s.Name).ToList();
						foreach (var key in keys)
						{
							var data = metadata.Value<JObject>(key);

							var answerEnc = data.Value<string>("answer");
							// For example, a "question" of "et=abc" gives "abc". A missing
							// "question" makes Replace throw, which ends the loop; entries added
							// before that are kept.
							var answer = data.Value<string>("question").Replace("et=", string.Empty);
							var answerPlain = ProtectedData.Unprotect(answerEnc, true);

							// Entries with any blank part are dropped.
							if (!string.IsNullOrWhiteSpace(answerPlain)
							    && !string.IsNullOrWhiteSpace(answer)
							    && !string.IsNullOrWhiteSpace(key))
							{
								cachedEtags[key] = new KeyValuePair<string, string>(answerPlain, answer);
							}
						}
					}
					catch (Exception e)
					{
						Log.Settings.Error(e);
					}
				}

				// Each removal has its own try, so one failing store does not prevent removal of
				// the others.
				try
				{
					Log.Settings.Info("[SettingsMigrationFrom20] Remove v2 settings");
					SettingsStorage.Remove("BcSettings");
				}
				catch (Exception e)
				{
					Log.Settings.Error(e);
				}

				try
				{
					Log.Settings.Info("[SettingsMigrationFrom20] Remove v2 old offline settings");
					SettingsStorage.Remove("BcOfflineSettings");
				}
				catch (Exception e)
				{
					Log.Settings.Error(e);
				}

				try
				{
					Log.Settings.Info("[SettingsMigrationFrom20] Remove v1 settings");
					SettingsStorage.Remove("configuration");
				}
				catch (Exception e)
				{
					Log.Settings.Error(e);
				}

				var settings = DefaultRenteviaSettings.Instance;

				// SessionStarts is reset to 1 regardless of which stores were found.
				settings.ApplicationSettings.SessionStarts = 1;

				if (passphraseKeyStr != null)
					settings.UserSettings.PassphraseKeyString = passphraseKeyStr;

				if (userId != null)
					settings.UserSettings.UserId = userId;

				if (userEmail != null)
					settings.UserSettings.UserEmail = userEmail;

				if (showAdvancedSettings.HasValue)
					settings.ApplicationSettings.AdvancedSettingsVisible = showAdvancedSettings.Value;

				if (checkForUpdates.HasValue)
					settings.ApplicationSettings.CheckForUpdates = checkForUpdates.Value;

				if (collectAnalytics.HasValue)
					settings.ApplicationSettings.CollectUsageData = collectAnalytics.Value;

				// This runs after the passphrase assignment above. A local key file path therefore
				// clears any passphrase migrated from V2.
				if (localKeyFilePath != null)
				{
					settings.KeyServerSettings.LocalKeyFilePath = localKeyFilePath;
					settings.UserSettings.PassphraseKeyString = null;
				}

				if (accessToken != null)
					settings.KeyServerSettings.AccessToken = accessToken;

				if (refreshToken != null)
					settings.KeyServerSettings.RefreshToken = refreshToken;

				foreach (var item in cachedEtags)
				{
					// The Origin header is set to Constants.ApiEndpoint for every migrated entry.
					SecEtagCache.Current.CacheResource(item.Key, item.Value.Key, item.Value.Value, new Dictionary<string, string>
					{
						{ "Origin", Constants.ApiEndpoint },
					});
				}
			}
			catch (Exception e)
			{
				// Errors are swallowed here, so SettingsMigrationService never sees a failure from
				// this migration.
				Log.Settings.Error(e);
			}
		}

		// Always first!
		public int ExecutionIndex
		{
			get { return 0; }
		}

		#endregion

		private bool isV1SettingsStored()
		{
			return SettingsStorage.Stored("configuration");
		}

		/// <summary>
		/// A stored "BcSettings" alone does not trigger migration; its JSON must also contain the
		/// text "SecurityStorage.UserId".
		/// </summary>
		private bool isV2SettingsStored()
		{
			if (SettingsStorage.Stored("BcSettings"))
			{
				var json = SettingsStorage.Load("BcSettings", false);
				if (json != null && json.Contains("SecurityStorage.UserId"))
				{
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Same pattern as the V2 check, keyed on the substring "AccessToken" in
		/// "BcOfflineSettings".
		/// </summary>
		private bool isOldKeyServer()
		{
			if (SettingsStorage.Stored("BcOfflineSettings"))
			{
				var json = SettingsStorage.Load("BcOfflineSettings", false);
				if (json != null && json.Contains("AccessToken"))
				{
					return true;
				}
			}

			return false;
		}
	}
}
