using System;
using System.Collections.Generic;
using Fenvivia.Common.Logging;
using SQLite;
using System.IO;
using Fenvivia.Common.IO;
using Path = Fenvivia.Common.IO.Path;
using Directory = Fenvivia.Common.IO.Directory;
using File = System.IO.File;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    /// <summary>
    /// Reads the sync folder from a SQLite database first and falls back to parsing the same file
    /// as text.
    /// </summary>
    public class StoregateProviderLoader : AbstractSQLiteProviderLoader
    {
        private static readonly string StoregateDatabasePathFile = Path.Combine(LocalApplicationDataPath, "Storegate", "Settings", "LocalPath.dat");

        /// <summary>
        /// Gets the unique identifier of the provider
        /// </summary>
        public override Identifier Ids => ProviderIds.Storegate;

        /// <summary>
        /// Gets value indicating whether this provider supports synchronization status checks
        /// </summary>
        public override bool SyncStatusEnabled => true;

        /// <summary>
        /// Gets value indicating whether this provider supports multiple locations
        /// </summary>
        public override bool SupportsMultipleLocations => false;

        public override List<string> GetPaths()
        {
            List<string> path;
            // The database path and the text fallback both read StoregateDatabasePathFile.
            if (TryGetPathFromDatabase(StoregateDatabasePathFile, out path))
            {
                return path;
            }

            return GetFromTextFile();
        }

        protected override List<string> ReadPathFromDatabaseConnection(string pathToDatabase, SQLiteConnection conn)
        {
            // Only the first row's RemoteRootPath is used. The extended-length prefix is stripped
            // before the existence check.
            var storegatePath = conn.ExecuteScalar<string>("SELECT RemoteRootPath FROM RemoteEntries", new object[0]);
            storegatePath = Path.WithoutUncExtendedLengthPrefix(storegatePath);
            if (storegatePath != null && Directory.Exists(storegatePath))
            {
                return new List<string> { storegatePath };
            }

            return null;
        }

        /// <summary>
        /// Gets the Storegate Sync Folder from the StoregateDatabasePathFile.
        /// </summary>
        /// <returns>
        /// A list containing the Storegate Sync Folder, or NULL if failed.
        /// </returns>
        private List<string> GetFromTextFile()
        {
            try
            {
                string syncFolder = File.ReadAllText(StoregateDatabasePathFile);
                // If the marker is missing, IndexOf returns -1 and the start lands at the marker
                // length minus one rather than failing.
                int startIndex = syncFolder.IndexOf(df.aof(1695635859), StringComparison.Ordinal) + df.aof(1695635859).Length;
                syncFolder = syncFolder.Substring(startIndex);

                // The path ends at the first 0x10 character. If there is none, Substring throws
                // and the catch returns null.
                string result = syncFolder.Substring(0, syncFolder.IndexOf(Convert.ToChar(0x10)));
                return Directory.Exists(result) ? new List<string> { result } : null;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
