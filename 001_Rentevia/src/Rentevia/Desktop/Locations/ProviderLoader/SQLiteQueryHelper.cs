using System;
using System.Collections.Generic;
using SQLite;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.Net45.Helpers
{
    /// <summary>
    /// Runs a query on another program's SQLite database. A database its program keeps locked can
    /// be read from a copy instead.
    /// </summary>
    public static class SQLiteQueryHelper
    {
        public enum OpenMode
        {
            /// <summary>Open the database itself; fail while it is locked.</summary>
            Open,

            /// <summary>Open the database, or a copy of it while it is locked.</summary>
            OpenOrCopy
        }

        /// <summary>
        /// Returns what the query reads, or default when the database cannot be read (logged).
        /// </summary>
        public static T Get<T>(string databasePath, Func<string, SQLiteConnection, T> query, Log log, OpenMode openMode = OpenMode.Open)
        {
            try
            {
                return Query(databasePath, databasePath, query);
            }
            catch (SQLiteException e) when (openMode == OpenMode.OpenOrCopy && (e.Result == SQLite3.Result.Busy || e.Result == SQLite3.Result.Locked))
            {
                log.Warn($"SQLite database {databasePath} is locked, reading a copy", e);
            }
            catch (Exception e)
            {
                log.Error($"SQLite database {databasePath} could not be read", e);
                return default;
            }

            var copy = System.IO.Path.Combine(System.IO.Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".sqlite");
            try
            {
                System.IO.File.Copy(databasePath, copy);
                // The query sees the original path, so it can tell which database it reads.
                return Query(databasePath, copy, query);
            }
            catch (Exception e)
            {
                log.Error($"Copy of SQLite database {databasePath} could not be read", e);
                return default;
            }
            finally
            {
                try
                {
                    System.IO.File.Delete(copy);
                }
                catch (Exception)
                {
                    // the copy stays in the temporary folder
                }
            }
        }

        /// <summary>
        /// The names of the database's tables.
        /// </summary>
        public static List<string> TableNames(this SQLiteConnection connection)
        {
            return connection.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
        }

        private static T Query<T>(string databasePath, string openPath, Func<string, SQLiteConnection, T> query)
        {
            // The callers open only files that exist; the flags of the served library are not named
            // here, since 017 declares an enum of the same name (SQLite.SQLiteOpenFlags).
            using (var connection = new SQLiteConnection(openPath))
            {
                return query(databasePath, connection);
            }
        }
    }
}
