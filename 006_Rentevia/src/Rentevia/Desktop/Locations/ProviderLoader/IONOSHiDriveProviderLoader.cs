/*
 * Finds a sync client's root folder by reading DefaultPath from ProfileInfoV2 in a SQLite database
 * under local application data. The file is opened through the base class's TryGetPathFromDatabase
 * with no roaming fallback. A path it yields is passed through GetNewRootPaths before it is
 * returned.
 */
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using SQLite;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class IONOSHiDriveProviderLoader : AbstractHiDriveProviderLoader
    {
        public override Identifier Ids => ProviderIds.IONOSHiDrive;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => true;

        public IONOSHiDriveProviderLoader()
        {
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            return "{0CD17D1F-8B21-4ced-9DA6-AC90D285AA0F}\r\nIconFile=Image\\HiDrive.ico,0".GetBytes();
        }

        public override List<string> GetPaths()
        {
            var docPath = Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData);
            var dbPath = Path.Combine(Path.Combine(docPath, "1und1 HiDrive", "Sync"), "HiDrive.sqlite");

            // A failed lookup returns null directly, so GetNewRootPaths only receives a list built
            // by ReadPathFromDatabaseConnection.
            return !TryGetPathFromDatabase(dbPath, out var lastValidPaths) ? null : GetNewRootPaths(lastValidPaths);
        }

        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLiteConnection conn)
        {
            // Only the first row's first column is read, so one profile decides the path.
            var path = conn.ExecuteScalar<string>("SELECT DefaultPath FROM ProfileInfoV2");

            // A missing value or a directory that no longer exists gives null.
            return path != null && Directory.Exists(path) ? new List<string> { path } : null;
        }
    }
}
