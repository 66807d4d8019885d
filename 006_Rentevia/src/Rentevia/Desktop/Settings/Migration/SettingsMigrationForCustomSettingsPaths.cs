/*
 * Moves a custom settings folder path from the current user's registry into SettingsHelper, then
 * deletes that registry tree. IsRequired reports whether the registry key exists. Run deletes that
 * key, so IsRequired returns false afterwards and the migration does not repeat.
 */
using System.IO;
using Rentevia.Core.Annotations;
using Microsoft.Win32;
using Fenvivia.Common.IO;
using Fenvivia.Common.Net4.Helpers;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Settings.Migration
{
	[UsedImplicitly]
	public class SettingsMigrationForCustomSettingsPaths : ISettingsMigration
	{
		public bool IsRequired()
		{
			using (var settingsSubKey = Registry.CurrentUser.OpenSubKey(System.IO.Path.Combine("SOFTWARE", @"Fenvivia\Rentevia"), false))
			{
				return settingsSubKey != null;
			}
		}

		public void Run()
		{
			using (var settingsSubKey = Registry.CurrentUser.OpenSubKey(System.IO.Path.Combine("SOFTWARE", @"Fenvivia\Rentevia"), false))
			{
				// GetValue yields null when the value is missing, and the as-cast gives null for a
				// non-string value; null is passed on as is.
				SettingsHelper.SetCustom(settingsSubKey.GetValue("CustomSettingsFolderPath") as string);
			}

			using (var parentKey = Registry.CurrentUser.OpenSubKey("SOFTWARE", true))
			{
				// Without a SOFTWARE key there is no tree to delete.
				if (parentKey == null) return;
				parentKey.DeleteSubKeyTree(@"Fenvivia\Rentevia");
			}
		}

		public int ExecutionIndex => -1;
	}
}
