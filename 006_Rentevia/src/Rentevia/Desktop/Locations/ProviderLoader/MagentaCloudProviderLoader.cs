/*
 * Detects a sync client in two steps: a notes database must exist in roaming or local application
 * data, and only then is the root folder read. The folder comes from DefaultPath in ProfileInfoV2
 * of a separate sync database under local application data. That database is opened through the
 * base class's TryGetPathFromDatabase, which calls ReadPathFromDatabaseConnection. The loader
 * reports one location with sync status.
 */
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class MagentaCloudProviderLoader : AbstractSQLiteProviderLoader
    {
        public override Identifier Ids => ProviderIds.MagentaCloud;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => false;

        public MagentaCloudProviderLoader()
        {
        }


        public override List<string> GetPaths()
        {
            var appDataDatabasePath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ApplicationData), "magentacloud", "MagentaCloud", "notesdb.sqlite");
            var localAppDataDatabasePath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), "magentacloud", "MagentaCloud", "notesdb.sqlite");

            // Since MagentaCloud deletes its path from the database, if the database is not there, the user never worked with MagentaCloud
            if (!File.Exists(appDataDatabasePath) && !File.Exists(localAppDataDatabasePath))
            {
                return null;
            }

            var docPath = Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData);
            // The database that is queried is this sync file, not the notes database checked
            // above.
            var dbPath = Path.Combine(Path.Combine(docPath, "Magenta Cloud", "Sync"), "HiDrive.sqlite");

            return TryGetPathFromDatabase(dbPath, out List<string> paths) ? paths : null;
        }
        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLite.SQLiteConnection conn)
        {
            // The first row's DefaultPath decides the location; an empty table gives null.
            var path = conn.ExecuteScalar<string>("SELECT DefaultPath FROM ProfileInfoV2");

            // The path is returned only while its directory exists.
            return path != null && Directory.Exists(path) ? new List<string> { path } : null;
        }
    }
}
