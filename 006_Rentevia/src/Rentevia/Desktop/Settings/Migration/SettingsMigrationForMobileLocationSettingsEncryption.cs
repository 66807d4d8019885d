/*
 * Rewrites a plain-text settings file under local application data in protected form. IsRequired
 * is true only when the file exists and its text contains "{". Run loads the setting from
 * SettingsStorage under the same looked-up name, protects it and replaces the file. Errors in Run
 * are logged and not rethrown.
 */
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Settings;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Settings.Migration
{
	[UsedImplicitly]
	public class SettingsMigrationForMobileLocationSettingsEncryption : ISettingsMigration
	{
		public int ExecutionIndex { get; } = -1;

		private static string GetOldFile()
		{
			return Path.Combine(Fenvivia.Common.IO.Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), $"{ResourceStrings.Lookup(-1056253129)}.txt");
		}

		public bool IsRequired()
		{
			// A missing file leaves nothing to migrate.
			if (!Path.Exists(GetOldFile()))
			{
				return false;
			}

			var contents = File.ReadAllText(GetOldFile());
			if (!contents.Contains("{"))
			{
				return false;
			}

			return true;
		}

		public void Run()
		{
			try
			{
				var data = SettingsStorage.Load(ResourceStrings.Lookup(-1056253129), false);
				var encrypted = ProtectedData.Protect(data);

				// The old file is deleted before the protected text is written in its place.
				File.Delete(GetOldFile(), false);
				File.WriteAllText(GetOldFile(), encrypted);
			}
			catch (System.Exception e)
			{
				Log.Settings.Error(e);
			}
		}
	}
}
