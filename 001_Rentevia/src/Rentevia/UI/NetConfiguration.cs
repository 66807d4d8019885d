using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;

namespace Rentevia.UI
{
	/// <summary>
	/// Each setting is read once, when the instance is built; a missing or unparsable value falls
	/// back to the given default and queues a warning.
	/// </summary>
	public class NetConfiguration : AbstractConfiguration
	{
		public override bool EncryptByDefault { get; } = GetBool("EncryptByDefault", false);

		public override bool UseCache { get; } = GetBool("UseCache", true);

		public override bool VerifyHeaderMac { get; } = GetBool("VerifyHeaderMac", true);

		public override bool DisableFilenameEncryptionIntegrity { get; } = GetBool("DisableFilenameEncryptionIntegrity", false);

		public override int CallbackTimeout { get; } = GetInt("CallbackTimeout", 30000);

		public override bool AlternateDataStreamSupport { get; } = GetBool("AlternateDataStreamSupport", true);

		/// <summary>
		/// "explorer.exe" is always appended, so it stays included even when the configured list
		/// omits it; names are lowercased and de-duplicated.
		/// </summary>
		public override IList<string> EncryptDialogIncludedProcesses { get; } = GetList("EncryptDialogIncludedProcesses", null, new[]
		{
			"explorer.exe",
			"salamand.exe",
			"CubicExplorer.exe",
			"dopus.exe",
			"Explorer++.exe",
			"Far.exe",
			"FreeCommander.exe",
			"SpeedCommander.exe",
			"TOTALCMD.EXE",
			"TOTALCMD64.EXE",
			"TeraCopy.exe",
			"xplorer2_UC.exe",
			"XYplorer.exe",
			"XYcopy.exe"
		}).Concat(new[] { "explorer.exe" }).Select(it => it.ToLower()).Distinct().ToList();

		public override Dictionary<string, IList<string>> IconHandlersSync { get; } = GetCLSIDMapping("IconHandlersSync");

		public override Dictionary<string, IList<string>> IconHandlersFail { get; } = GetCLSIDMapping("IconHandlersFail");

		public override Dictionary<string, IList<string>> ContextMenuHandlers { get; } = GetCLSIDMapping("ContextMenuHandlers");

		public override bool CreateLogOnCrash { get; } = GetBool("CreateLogOnCrash", true);

		public override bool OneDriveBusinessForceLegacyName { get; } = GetBool("OneDriveBusinessForceLegacyName", false);

			/// <summary>
			/// Null default means a missing key yields an empty list, never null.
			/// </summary>
			public override IList<string> ProcessNamesPreventingShutdownOnSessionEnd { get; } = GetList("ProcessNamesPreventingShutdownOnSessionEnd", null, null);

			public override bool EnableHighPerformanceMode { get; } = GetBool("EnableHighPerformanceMode", false);

			public override bool EnableTerminalEnvironmentMode { get; } = GetBool("EnableTerminalEnvironmentMode", false);

			public override bool TryReconnectRemoteLocationsOnStartup { get; } = GetBool("TryReconnectRemoteLocationsOnStartup", true);

			public override bool DisableAutomaticUpdates { get; } = GetBool("DisableAutomaticUpdates", false);

		// NOTE: we force the addition of the default values here because the CLI does not support changing options
		// for the installer. Only the MSP (the bundle config file) supports such options, but we cannot update it
		// for the free version. For enterprise, they control the the MSP parameters, so that may deviate from this,
		// which is fine.
		public override IList<string> AdditionalDriveInterceptors { get; } = GetList("AdditionalDriveInterceptors", null, null)
			.Select(it => it.ToLower())
			.Concat(new[] { "rentevia.exe", "rentevia.vshost.exe" })
			.ToList();

			public override bool DisableExplorerQuickAccess { get; } = GetBool("DisableExplorerQuickAccess", false);

			public override bool DisableInitialTutorialAndTour { get; } = GetBool("DisableInitialTutorialAndTour", false);

			public override string WebView2CommandLineParameters { get; } = GetString("WebView2CommandLineParameters", null);

			/// <summary>
			/// An empty configured value is returned as null, not as the default.
			/// </summary>
			public override string CustomSettingsPath { get; } = GetString("CustomSettingsPath", null);

			public override bool ForceSoftwareRendering { get; } = GetBool("ForceSoftwareRendering", false);

		public override IDictionary<string, string> CefCommandLineParameters { get; } = GetDictionary("CefCommandLineParameters", null);

		[NotNull]
		public override Dictionary<string, string> All { get; } = GetAll();

		[NotNull]
		static Dictionary<string, string> GetAll()
		{
			// Keeps every app setting as raw text; a key whose value cannot be read maps to null
			// instead of aborting the whole collection.
			var all = new Dictionary<string, string>();

			foreach (var key in ConfigurationManager.AppSettings.AllKeys)
			{
				string value = null;
				try
				{
					value = ConfigurationManager.AppSettings[key];
				}
				catch
				{
					// ignored
				}

				all[key] = value;
			}

			return all;
		}

		[NotNull]
		static Dictionary<string, IList<string>> GetCLSIDMapping(string key)
		{
			try
			{
				var result = new Dictionary<string, IList<string>>();

				// extension:CLSID1,CLSID2,CLSID3;extension2:CLSID2
				var list = ConfigurationManager.AppSettings[key].Split(';').ToList();
				foreach (var pair in list)
				{
					// Example: "txt:A,B;doc:C" gives txt -> [A, B] and doc -> [C].
					result.Add(pair.Split(':')[0], pair.Split(':')[1].Split(',').ToList());
				}

				return result;
			}
			catch (Exception e)
			{
				var result = new Dictionary<string, IList<string>>();
				LogException(e, key, result);
				return result;
			}
		}

		[CanBeNull]
		static string GetString(string key, [CanBeNull] string defaultValue = null)
		{
			try
			{
				var value = ConfigurationManager.AppSettings[key];
				// Empty strings count as unset, but this path returns null rather than
				// defaultValue; only an exception yields the default.
				return string.IsNullOrEmpty(value) ? null : value;
			}
			catch (Exception e)
			{
				LogException(e, key, defaultValue);
				return defaultValue;
			}
		}

		static bool GetBool(string key, bool defaultValue)
		{
			try
			{
				// A missing key passes null to bool.Parse, which throws and so falls back to the
				// default.
				return bool.Parse(ConfigurationManager.AppSettings[key]);
			}
			catch (Exception e)
			{
				LogException(e, key, defaultValue);
				return defaultValue;
			}
		}

		static int GetInt(string key, int defaultValue)
		{
			try
			{
				// Example: "30000" parses to 30000; "30s" or an absent key falls back to the
				// default.
				return int.Parse(ConfigurationManager.AppSettings[key]);
			}
			catch (Exception e)
			{
				LogException(e, key, defaultValue);
				return defaultValue;
			}
		}

		[NotNull]
		static IDictionary<string, string> GetDictionary(string key, [CanBeNull] IDictionary<string, string> defaultValue = null)
		{
			// NOTE: Since our Json Parser can't parse json containing both
			// - Double qouted "" keys, values and whitespaces
			// - single quoted '' keys and values
			// we convert all single quotes to double quotes while reading.
			//
			// NOTE: I did not make CefCommandLineParameters a list, since we might want to enhance this feature by
			// allowing customizing different CEF settings in the future.
			// This could be done by implementing an abstraction layer, to be able to support additional JSON formats,
			// serializing/deserializing nested structures or more, which is only done here, once.
			try
			{
				// Every value is flattened with ToString, so nested JSON values become their
				// string form; a missing key or non-object JSON falls back.
				return ((Dictionary<string, object>) JsonParser.Instance.ReadDictionary(ConfigurationManager.AppSettings[key])).ToDictionary(it => it.Key, it => it.Value.ToString());
			}
			catch (Exception e)
			{
				var result = defaultValue ?? new Dictionary<string, string>();
				LogException(e, key, result);
				return result;
			}
		}

		/// <summary>
		/// Retrieves a List of Strings deliminated by ','
		/// </summary>
		[NotNull]
		static IList<string> GetList(string key, [CanBeNull] char[] separators = null, [CanBeNull] IEnumerable<string> defaultValue = null)
		{
			try
			{
				// Entries are split on commas unless separators are given, blanks dropped and each
				// trimmed: " a, ,b " gives [a, b].
				return ConfigurationManager.AppSettings[key].Split((separators ?? new [] { ',' }), StringSplitOptions.RemoveEmptyEntries).Select(it => it.Trim()).ToList();
			}
			catch (Exception e)
			{
				// Copies the default so callers never share the caller's sequence instance.
				var result = defaultValue?.ToList() ?? new List<string>();
				LogException(e, key, result);
				return result;
			}
		}

		/// <summary>
		/// The warning is deferred until ImplementationConfig.Initialized fires, because these
		/// readers run during static setup before logging exists.
		/// </summary>
		static void LogException(Exception e, string key, [CanBeNull] object defaultValue)
		{
			// Log exceptions when the Application is initialized, since the Logging might not be initialized when we try to log at this point.

			var message = string.Format("[{0}] - Invalid Configuration for '{1}', using default value", nameof(System.Configuration.Configuration), key);
			EventHandler onInitialized = null;
			onInitialized = (sender, args) =>
			{
				Log.Settings.WarnWithData(message, new { key, defaultValue });
				Log.Settings.Warn(e);
				// Unsubscribes itself so each warning is logged only once even if Initialized
				// fires again.
				ImplementationConfig.Initialized -= onInitialized;
			};

			ImplementationConfig.Initialized += onInitialized;
		}
	}
}
