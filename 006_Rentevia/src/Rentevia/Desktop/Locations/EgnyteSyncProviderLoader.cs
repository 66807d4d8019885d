/*
 * Finds the provider's single sync folder by reading one key-value row from the client's SQLite
 * database under the local application data profile, and reports the folder only if it exists on
 * disk.
 */
using System.Collections.Generic;
using SQLite.Net;
using Fenvivia.Common.IO;
using Rentevia.Desktop.Locations.ProviderLoader;
namespace Rentevia.Desktop.Locations
{
    public class EgnyteSyncProviderLoader : AbstractSQLiteProviderLoader
    {
        #region Private Members

        private static readonly string DatabasePath = Path.Combine(LocalApplicationDataPath, UnencryptedProfilePartName, @"Egnyte\EgnyteClient.db");

        #endregion

        #region Public Members

        public override int ProviderId => ProviderIds.EgnyteSync;
        public override string Scheme => @"Dmol5{egnytedrive}";
        public override bool SupportsMultipleLocations => false;
        public override bool SyncStatusEnabled => true;
        protected override string Name => @"Egnyte Sync";
        protected override string ConfigIdentifier => @"FileViewLocation";

        public override List<string> GetPaths()
        {
            List<string> pathList;
            var success = TryGetPathFromDatabase(DatabasePath, out pathList);
            // Returns null whenever TryGetPathFromDatabase reports failure, whatever pathList
            // holds.
            return success ? pathList : null;
        }

        protected override List<string> ReadPathFromDatabaseConnection(SQLiteConnection conn)
        {
            // Reads column V of the first row in table GT whose K equals 'FileViewLocation'.
            string path = conn.ExecuteScalar<string>("SELECT V FROM GT WHERE K = 'FileViewLocation' LIMIT 1");

            path = Path.WithoutUncExtendedLengthPrefix(path);
            // The value passes through Path.WithoutUncExtendedLengthPrefix before the check. A
            // null value or a folder that does not exist yields null instead of a list.
            return (path != null && Directory.Exists(path)) ? new List<string> { path } : null;

        }

        #endregion
    }
}
