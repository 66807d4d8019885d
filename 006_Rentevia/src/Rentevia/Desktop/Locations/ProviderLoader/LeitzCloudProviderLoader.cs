/*
 * Locates a sync client's folder from a SQLite config database whose file name is found by
 * scanning a config folder under local application data. The chosen file goes to the base class's
 * TryGetPathFromDatabase, which calls ReadPathFromDatabaseConnection to read the FolderPath
 * setting. One location with sync status is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class LeitzCloudProviderLoader : AbstractSQLiteProviderLoader
    {
        private readonly Identifier ids = ProviderIds.LeitzCloud;
        private readonly bool supportsMultipleLocations = false;
        private readonly bool syncStatusEnabled = true;

        public override Identifier Ids => ids;

        public override bool SupportsMultipleLocations => supportsMultipleLocations;

        public override bool SyncStatusEnabled => syncStatusEnabled;

        public LeitzCloudProviderLoader()
        {
        }

        public override List<string> GetPaths()
        {
            var docPath = Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData);
            var dirPath = Path.Combine(docPath, "Leitz Cloud", "config");

            // The first entry in listing order whose name starts with sqlite.db in any letter case
            // is taken, so a name such as sqlite.db.1 also matches; with no match dbPath is null.
            var dbPath = Directory.GetFileSystemEntryInfos(dirPath, false)
                .FirstOrDefault(e => e.FileName.StartsWith("sqlite.db", StringComparison.OrdinalIgnoreCase))
                ?.FullPath;

            return TryGetPathFromDatabase(dbPath, out var paths) ? paths : null;
        }

        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLite.SQLiteConnection conn)
        {
            // Only the value column of the first row keyed FolderPath is read.
            var path = conn.ExecuteScalar<string>("SELECT value FROM sqlar_setting WHERE key = 'FolderPath'");

            // Both a missing setting and a directory that no longer exists give null.
            return path == null ? null : (Directory.Exists(path) ? new List<string> { path } : null);
        }
    }
}
