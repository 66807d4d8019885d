/*
 * Moves a custom settings location out of the registry. It is required while the Software subkey
 * named by df.aof(1695658550) exists, and running it passes that key's string value to
 * SettingsHelper.SetCustom.
 */
using System.IO;
using Microsoft.Win32;
using Fenvivia.Common.Net45.Helpers;

namespace Rentevia.Desktop.Settings.Migration
{
	public class SettingsMigrationForCustomSettingsPaths : ISettingsMigration
	{
		public bool IsRequired()
		{
			using (var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(System.IO.Path.Combine("Software", df.aof(1695658550)), false))
			{
				return registryKey != null;
			}
		}

		public void Run()
		{
			using (var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(System.IO.Path.Combine("Software", df.aof(1695658550)), false))
			{
				SettingsHelper.SetCustom(registryKey.GetValue(df.aof(1695636330)) as string);
			}

			// Software is opened writable because deleting a subkey tree needs write access to its
			// parent.
			using (var registryKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software", true))
			{
				registryKey?.DeleteSubKeyTree(df.aof(1695658550));
			}
		}
	}
}
