/*
 * Finds a sync client's single root folder. It first attempts the base class's
 * TryGetPathFromDatabase, whose ReadPathFromDatabaseConnection reads storegate_path from a config
 * table, and otherwise scans the client's log text for the last recorded setting change marker.
 * Both routes return the path only when the directory exists.
 */
using System;
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class StoregateProviderLoader : AbstractSQLiteProviderLoader
    {
        /// <summary>
        /// Static, so every instance shares one log path built once from local application data.
        /// </summary>
        private static readonly string LogPath = Path.Combine(LocalApplicationDataPath, "elbflo", "Storegate.Windows.FileSystem", "storegate.log");

        public override Identifier Ids => ProviderIds.Storegate;

        /// <summary>
        /// This loader also names the authenticator type used with the location.
        /// </summary>
        public override AuthenticatorType StorageType => AuthenticatorType.Storegate;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => false;

        public override List<string> GetPaths()
        {
            List<string> paths;

            // The database attempt comes first; the log text is parsed only when it fails.
            if (TryGetPathFromDatabase(LogPath, out paths))
            {
                return paths;
            }

            return GetPathFromLog();
        }

        protected override List<string> ReadPathFromDatabaseConnection(SQLite.Net.SQLiteConnection conn)
        {
            // With SELECT *, ExecuteScalar returns the first column of the first matching row.
            var path = conn.ExecuteScalar<string>("SELECT * FROM config WHERE KEY = 'storegate_path'");
            // The extended-length prefix is stripped before the null and existence checks.
            path = Path.WithoutUncExtendedLengthPrefix(path);
            return path != null && Directory.Exists(path) ? new List<string> { path } : null;
        }

        private List<string> GetPathFromLog()
        {
            try
            {
                var fileContent = System.IO.File.ReadAllText(LogPath);
                // The offset 27 is the length of the marker, so the cut starts right after the
                // marker text; if the marker is missing, IndexOf gives -1 and the start
                // becomes 26.
                var pathStartIndex = fileContent.IndexOf("NEW VALUE storegate_path = ", StringComparison.Ordinal) + 27;
                // Only the first occurrence of the marker is used. With the marker at index 10,
                // cutting starts at 37, the first character of the path.
                fileContent = fileContent.Substring(pathStartIndex);
                // The path runs up to the first character with code 16 after the marker; with
                // none, IndexOf gives -1, Substring throws and the catch returns null.
                var path = fileContent.Substring(0, fileContent.IndexOf(Convert.ToChar(16)));

                return !Directory.Exists(path) ? null : new List<string> { path };
            }
            catch (Exception)
            {
                // Any read or parse failure means no path from the log.
                return null;
            }
        }
    }
}
