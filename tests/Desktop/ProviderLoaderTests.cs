using System;
using System.Collections.Generic;
using System.IO;
using Fenvivia.Common;
using Rentevia.Desktop.Locations;
using Rentevia.Desktop.Locations.ProviderLoader;
using SQLite;
using Xunit;

namespace Rentevia.Tests.Desktop
{
    public class ProviderLoaderTests
    {
        static ProviderLoaderTests()
        {
            ImplementationConfig.Configure(new Dictionary<Type, List<string>>());
        }

        /// <summary>
        /// Under Mono the local application data folder is $XDG_DATA_HOME.
        /// </summary>
        private static T WithLocalApplicationData<T>(string folder, Func<T> action)
        {
            var previous = Environment.GetEnvironmentVariable("XDG_DATA_HOME");
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", folder);
            try
            {
                return action();
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", previous);
            }
        }

        [Fact]
        public void TheSQLiteLoaderFindsTheSyncFolderItsClientsDatabaseNames()
        {
            var localAppData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var syncFolder = Directory.CreateDirectory(Path.Combine(localAppData, "HiDrive")).FullName;
            var database = Path.Combine(Directory.CreateDirectory(Path.Combine(localAppData, "1und1 HiDrive", "Sync")).FullName, "HiDrive.sqlite");
            var loader = AbstractProviderLoader.GetProvider<IONOSHiDriveProviderLoader>();
            try
            {
                Assert.Null(WithLocalApplicationData(localAppData, loader.GetPaths));

                using (var db = new SQLiteConnection(database))
                {
                    db.Execute("CREATE TABLE ProfileInfoV2 (DefaultPath TEXT)");
                    db.Execute("INSERT INTO ProfileInfoV2 VALUES (?)", Path.Combine(localAppData, "gone"));
                }

                // A folder that no longer exists is not reported.
                Assert.Null(WithLocalApplicationData(localAppData, loader.GetPaths));

                using (var db = new SQLiteConnection(database))
                {
                    db.Execute("UPDATE ProfileInfoV2 SET DefaultPath = ?", syncFolder);
                }

                Assert.Equal(new[] { syncFolder }, WithLocalApplicationData(localAppData, loader.GetPaths));
            }
            finally
            {
                Directory.Delete(localAppData, true);
            }
        }
    }
}
