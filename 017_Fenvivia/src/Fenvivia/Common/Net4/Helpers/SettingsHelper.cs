/*
 * Works out where the application's settings folder lives: either a default under the local
 * application data folder, or a custom parent directory stored as a value under the current user's
 * Software registry key. Saving strips the folder name from the path and reading appends it back,
 * so both sides agree that the registry holds the parent directory.
 */
using System;
using System.IO;
using Microsoft.Win32;
using Fenvivia.Common.Logging;
using SIO = Fenvivia.Common.IO;

namespace Fenvivia.Common.Net4.Helpers
{
	public static class SettingsHelper
	{
		public const string SettingsValueKey = "SettingsPath";
		/// <summary>
		/// For example, a friendly name of Toolv2-debug.exe gives Tool.exe; both markers are
		/// removed wherever they appear.
		/// </summary>
		public static string SettingsFolderName => AppDomain.CurrentDomain.FriendlyName.Replace("-debug", string.Empty).Replace("v2", string.Empty);

		public static string DefaultSettingsPath => SIO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), SettingsFolderName);
		public static string DefaultSettingsRoamingPath => SIO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), SettingsFolderName);

		public static string RenteviaSettingsDirectoryPath
		{
			get
			{
				string settingsDirectoryPath = null;
				try
				{
					// The registry value is used only if it is a string naming an existing
					// directory; otherwise, or on any error, the default path is returned.
					settingsDirectoryPath = Registry.CurrentUser.OpenSubKey($"Software\\{SettingsFolderName}", false)?.GetValue(SettingsValueKey) as string;
					if (settingsDirectoryPath != null && SIO.Directory.Exists(settingsDirectoryPath))
					{
						Log.Settings.InfoWithData("Using settings path from registry", settingsDirectoryPath);
						return SIO.Path.Combine(settingsDirectoryPath, SettingsFolderName);
					}
				}
				catch (Exception e)
				{
					Log.Settings.WarnWithData("Error while retrieving settings path from registry", settingsDirectoryPath);
					Log.Settings.Error(e);
				}
				return DefaultSettingsPath;
			}
		}

		/// <summary>
		/// Takes over a custom settings folder from an older version; none given keeps the default.
		/// </summary>
		public static void SetCustom(string path)
		{
			if (path != null)
			{
				TrySaveSettingsPathInRegistry(path);
			}
		}

		public static bool TrySaveSettingsPathInRegistry(string path)
		{
			// For example, with folder name Tool.exe, D:\Cfg\Tool.exe is stored as D:\Cfg, which
			// the getter turns back into D:\Cfg\Tool.exe.
			if (path.EndsWith(SettingsFolderName))
			{
				path = SIO.Path.GetDirectoryName(path);
			}
			if (!SIO.Directory.Exists(path))
			{
				Log.Settings.ErrorWithData($"{nameof(TrySaveSettingsPathInRegistry)}: Path doesn't exist", path);
				return false;
			}

			try
			{
				// Opens Software writable and creates or opens the subkey; a null key, a missing
				// directory or an exception each yield false with a log entry.
				RegistryKey registryKeyIncludingSuffix = Registry.CurrentUser.OpenSubKey("Software", true)?.CreateSubKey(SettingsFolderName);
				if (registryKeyIncludingSuffix == null)
				{
					Log.Settings.Error($"{nameof(TrySaveSettingsPathInRegistry)}: Couldn't write registry");
					return false;
				}
				registryKeyIncludingSuffix.SetValue(SettingsValueKey, path);
				Log.Settings.InfoWithData($"{nameof(TrySaveSettingsPathInRegistry)}: Success", path);
				return true;
			}
			catch (Exception e)
			{
				Log.Settings.Error($"{nameof(TrySaveSettingsPathInRegistry)}: Error while writing registry");
				Log.Settings.Error(e);
				return false;
			}
		}
	}
}
