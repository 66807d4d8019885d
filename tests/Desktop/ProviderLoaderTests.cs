using System;
using System.Collections.Generic;
using System.IO;
using Fenvivia.Common;
using Rentevia.Desktop.Locations;
using Rentevia.Desktop.Locations.ProviderLoader;
using Newtonsoft.Json;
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
    

        /// <summary>Under Mono the roaming application data folder is $XDG_CONFIG_HOME.</summary>
        [Fact]
        public void HiDriveFindsItsSyncFolderByADatabaseOnlyInTheRoamingProfile()
        {
            var folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var syncFolder = Directory.CreateDirectory(Path.Combine(folder, "HiDrive")).FullName;
            var roaming = Directory.CreateDirectory(Path.Combine(folder, "roaming")).FullName;
            using (var db = new SQLiteConnection(Path.Combine(Directory.CreateDirectory(Path.Combine(roaming, "Strato HiDrive", "Sync")).FullName, "HiDrive.sqlite")))
            {
                db.Execute("CREATE TABLE ProfileInfoV2 (DefaultPath TEXT)");
                db.Execute("INSERT INTO ProfileInfoV2 VALUES (?)", syncFolder);
            }
            var loader = AbstractProviderLoader.GetProvider<HiDriveProviderLoader>();
            var previous = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", roaming);
            try
            {
                Assert.Equal(new[] { syncFolder }, WithLocalApplicationData(Path.Combine(folder, "local"), loader.GetPaths));
            }
            finally
            {
                Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", previous);
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void DropboxFindsItsFoldersAndWritableRootsInItsInfoFile()
        {
            var localAppData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var personal = Directory.CreateDirectory(Path.Combine(localAppData, "Dropbox (Personal)")).FullName;
            var team = Directory.CreateDirectory(Path.Combine(localAppData, "Dropbox (Acme)")).FullName;
            var teamRoot = Directory.CreateDirectory(Path.Combine(team, "Acme Team")).FullName;
            var mapped = Directory.CreateDirectory(Path.Combine(localAppData, "Mapped")).FullName;
            var info = new
            {
                personal = new { path = personal },
                business = new { path = team, host_mapped_path = teamRoot },
                // A folder that is gone gives way to its mapped folder.
                other = new { path = Path.Combine(localAppData, "gone"), host_mapped_path = mapped },
            };
            File.WriteAllText(Path.Combine(Directory.CreateDirectory(Path.Combine(localAppData, "Dropbox")).FullName, "info.json"), JsonConvert.SerializeObject(info));
            var loader = AbstractProviderLoader.GetProvider<DropboxProviderLoader>();
            try
            {
                Assert.Equal(new[] { personal, team, mapped }, WithLocalApplicationData(localAppData, loader.GetPaths));
                Assert.True(loader.TryGetWritableRoot(team, out var writableRoot));
                Assert.Equal(teamRoot, writableRoot);
                Assert.False(loader.TryGetWritableRoot(Path.Combine(localAppData, "gone"), out _));
            }
            finally
            {
                Directory.Delete(localAppData, true);
            }
        }

        [Fact]
        public void DropboxFindsANonAsciiFolderInItsLegacyDatabase()
        {
            var localAppData = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            var folder = Directory.CreateDirectory(Path.Combine(localAppData, "Zo\u00eb's Dropbox")).FullName;
            var base64Path = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(folder));
            File.WriteAllLines(Path.Combine(Directory.CreateDirectory(Path.Combine(localAppData, "Dropbox")).FullName, "dropbox.db"), new[] { "2", base64Path });
            var loader = AbstractProviderLoader.GetProvider<DropboxProviderLoader>();
            try
            {
                Assert.Equal(new[] { folder }, WithLocalApplicationData(localAppData, loader.GetPaths));
            }
            finally
            {
                Directory.Delete(localAppData, true);
            }
        }
    }
}
