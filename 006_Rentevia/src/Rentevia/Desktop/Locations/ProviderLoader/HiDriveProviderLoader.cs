/*
 * Finds a sync client's root folder by reading DefaultPath from the ProfileInfoV2 table of its
 * SQLite database under the user's application-data folders. GetPaths builds the local database
 * path, and TryGetPathFromExistingDatabase swaps in a roaming or local copy when that file is
 * missing. The base class's TryGetPathFromDatabase then opens the chosen file and calls
 * ReadPathFromDatabaseConnection on the connection. A found path goes through GetNewRootPaths
 * before it is returned; without a usable database the result is null.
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
    public class HiDriveProviderLoader : AbstractHiDriveProviderLoader
    {
        public override Identifier Ids => ProviderIds.HiDrive;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => true;

        public HiDriveProviderLoader()
        {
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            return "{0CD17D1F-8B21-4ced-9DA6-AC90D285AA0F}\r\nIconFile=Image\\HiDrive.ico,0".GetBytes();
        }

        public override List<string> GetPaths()
        {
            var docPath = Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData);
            var dbPath = Path.Combine(Path.Combine(docPath, "Strato HiDrive", "Sync"), "HiDrive.sqlite");

            // A false result, including the case where no candidate database file exists, makes
            // the lookup return null rather than an empty list.
            if (!TryGetPathFromExistingDatabase(dbPath, out var lastValidPaths))
            {
                return null;
            }

            return GetNewRootPaths(lastValidPaths);
        }

        /// <summary>
        /// dbPath is opened when it exists; otherwise the database under the roaming or local
        /// folder is opened, if one of them exists.
        /// </summary>
        private bool TryGetPathFromExistingDatabase(string dbPath, out List<string> o_lastValidPaths)
        {
            var backupDbPath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ApplicationData), "Strato HiDrive", "Sync", "HiDrive.sqlite");
            var backupDbPath1 = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), "Strato HiDrive", "Sync", "HiDrive.sqlite");

            if (!File.Exists(dbPath))
            {
                // Roaming wins when both copies exist; when neither exists dbPath becomes the
                // local candidate and the next check fails.
                dbPath = File.Exists(backupDbPath) ? backupDbPath : backupDbPath1;
            }

            if (!File.Exists(dbPath))
            {
                o_lastValidPaths = null;
                return false;
            }

            return TryGetPathFromDatabase(dbPath, out o_lastValidPaths);
        }

        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLiteConnection conn)
        {
            // ExecuteScalar returns the first column of the first row, so only one profile's
            // DefaultPath is read, and an empty table yields null.
            var path = conn.ExecuteScalar<string>("SELECT DefaultPath FROM ProfileInfoV2");

            // A stored path whose directory no longer exists counts as no path.
            return path != null && Directory.Exists(path) ? new List<string> { path } : null;
        }
    }
}
