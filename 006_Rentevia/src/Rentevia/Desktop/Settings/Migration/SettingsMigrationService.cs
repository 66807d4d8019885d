/*
 * Discovers every ISettingsMigration through reflection and runs, in ascending ExecutionIndex
 * order, only those whose IsRequired returns true. If an exception escapes, it falls back to
 * wiping the LocalApplicationData special directory and resetting
 * DefaultRenteviaSettings.Instance, each step in its own guard.
 */
using System;
using System.Linq;
using Rentevia.Common;
using Rentevia.Core;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Settings.Migration
{
	public static class SettingsMigrationService
	{
		public static void RunMigrations()
		{
			try
			{
				// OrderBy is lazy, so discovery and sorting happen when the foreach starts, inside
				// the try.
				var settingsMigrations = ReflectionUtils.GetInstancesOfType<ISettingsMigration>().OrderBy(sm => sm.ExecutionIndex);

				foreach (var settingsMigration in settingsMigrations)
				{
					if (settingsMigration.IsRequired())
					{
						settingsMigration.Run();
					}
				}
			}
			catch (Exception e)
			{
				Log.Settings.Error(string.Format("[SettingsMigrationService] Exception during critical {0} data migration", AppPlatform.PlatformName));
				Log.Settings.Error(e);

				try
				{
					try
					{
						var path = Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData);
						Directory.DeleteIfExists(path, true, true);
					}
					catch (Exception ee)
					{
						Log.Settings.Error(string.Format("[SettingsMigrationService] Removing all {0} data failed", AppPlatform.PlatformName));
						Log.Settings.Error(ee);
					}
				}
				finally
				{
					// The finally block makes the settings reset run even when deleting the
					// directory failed.
					try
					{
						DefaultRenteviaSettings.Instance.Reset();
					}
					catch (Exception ex)
					{
						Log.Settings.Error(string.Format("[SettingsMigrationService] Removing settings failed", AppPlatform.PlatformName));
						Log.Settings.Error(ex);
					}
				}
			}
		}
	}
}
