/*
 * Reads provider sync paths from an SQLite database file. Subclasses supply the query through
 * ReadPathFromDatabaseConnection, and SQLiteQueryHelper.Get hands the open connection to that
 * reader. An empty result is normalized to null, so callers treat null as the only "nothing found"
 * value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Helpers;
using SQLiteConnection = SQLite.SQLiteConnection;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    public abstract class AbstractSQLiteProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// The connection is non-null when this is called; returning null or an empty list means no
        /// paths.
        /// </summary>
        [CanBeNull]
        protected abstract List<string> ReadPathFromDatabaseConnection(string databasePath, [NotNull] SQLiteConnection conn);

        protected AbstractSQLiteProviderLoader()
        {
        }

        [CanBeNull]
        protected List<string> GetPathFromDatabase(string databasePath)
        {
            var paths = SQLiteQueryHelper.Get(databasePath, this.ReadPathFromDatabaseConnection, Log.Settings);
            if (paths != null && paths.Count == 0)
            {
                paths = null;
            }

            return paths;
        }

        protected bool TryGetPathFromDatabase([CanBeNull] string databasePath, [CanBeNull] out List<string> paths)
        {
            try
            {
                // A missing file returns null without opening any connection. Failures from the
                // helper or the reader are logged and also become null.
                paths = File.Exists(databasePath) ? this.GetPathFromDatabase(databasePath) : null;
            }
            catch (Exception e)
            {
                Log.Settings.Error($"Failed to read {this.Name} path from database.");
                Log.Settings.Error(e);
                paths = null;
            }

            // True only for a non-null, non-empty list, so on false the out value is always null.
            return paths != null && paths.Count > 0;
        }
    }
}
