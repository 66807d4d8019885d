/*
 * Finds the local root folder of a sync client by reading its settings database, stored under the
 * user's roaming application data folder. GetPath builds the database path and passes it to the
 * base loader's TryGetPathFromDatabase, while ReadPathFromDatabaseConnection supplies the query
 * and checks that the folder exists.
 */
using System;
using System.Collections.Generic;
using Fenvivia.Common.Guards;
using Fenvivia.Common.IO;
using SQLite;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    public class CopyProviderLoader : AbstractSQLiteProviderLoader
    {
        #region Properties

        public static readonly int ID = 103;
        public override int ProviderId { get { return ID; } }

        protected override string Name { get { return Constants.CopyName; } }
        public override string Scheme { get { return "copy"; } }
        protected override string ConfigIdentifier { get { return Constants.CopyName; } }
        public override bool UsesSync { get { return true; } }
        public override bool SupportsMultipleLocations { get { return false; } }

        #endregion

        #region Methods

        public override List<string> GetPath()
        {
            try
            {
                // Resolves to ApplicationData\<CopyName>\Config.dat.
                var configPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), Constants.CopyName, "Config.dat");
                List<string> result;
                if (TryGetPathFromDatabase(configPath, out result)) return result;
            }
            catch (Exception ex)
            {
                // Any failure, including a missing folder if that exception reaches here, is only
                // logged, so callers get null rather than an exception.
                Fenvivia.Common.Logging.Log.Settings.Warn(ex);
            }

            return null;
        }

        protected override List<string> ReadPathFromDatabaseConnection(SQLiteConnection conn)
        {
            // Reads local_root_path from the first row only, so a single root is returned, which
            // matches SupportsMultipleLocations being false.
            var copyPath = conn.ExecuteScalar<string>("SELECT [local_root_path] FROM [Settings]");

            // check if the folder exits
            if (!Directory.Exists(copyPath))
            {
                throw new DirectoryNotFoundException(copyPath);
            }

            return new List<string> { copyPath };
        }

        #endregion
    }
}
