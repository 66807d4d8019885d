using System;
using System.Collections.Generic;
using System.IO;
using Fenvivia.Common;
using Fenvivia.Common.Net4.Helpers;
using Microsoft.Win32;
using Rentevia.Desktop.Settings.Migration;
using Xunit;

namespace Rentevia.Tests.Desktop
{
    public class SettingsMigrationTests
    {
        static SettingsMigrationTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        [Fact]
        public void AnOlderCustomSettingsFolderIsTakenOverOnce()
        {
            var folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "settings-" + Guid.NewGuid().ToString("N"))).FullName;
            var previousData = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            // A migration that fails past its own handlers removes the local application data.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                using (var older = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Fenvivia\Rentevia"))
                {
                    older.SetValue("CustomSettingsFolderPath", folder);
                }

                SettingsMigrationService.RunMigrations();

                Assert.Equal(Path.Combine(folder, SettingsHelper.SettingsFolderName), SettingsHelper.RenteviaSettingsDirectoryPath);
                Assert.Null(Registry.CurrentUser.OpenSubKey(@"SOFTWARE\Fenvivia\Rentevia"));
            }
            finally
            {
                Registry.CurrentUser.OpenSubKey("Software", true)?.DeleteSubKeyTree(SettingsHelper.SettingsFolderName, false);
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", previousData);
                Directory.Delete(folder, true);
            }
        }
    }
}
