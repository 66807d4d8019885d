/*
 * Reads a sync client's folder from a settings SQLite file in roaming application data. GetPaths
 * hands the file to the base class's TryGetPathFromDatabase, which calls
 * ReadPathFromDatabaseConnection on the open connection. The stored value is converted with
 * Path.ConvertToWindowsStylePath and kept only if that directory exists. The loader reports a
 * single location and no sync status.
 */
using System.Collections.Generic;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class HubiCProviderLoader : AbstractSQLiteProviderLoader
    {
        private readonly Identifier ids = ProviderIds.HubiC;
        private readonly bool supportsMultipleLocations = false;
        private readonly bool syncStatusEnabled = false;

        public override Identifier Ids => ids;

        public override bool SupportsMultipleLocations => supportsMultipleLocations;

        public override bool SyncStatusEnabled => syncStatusEnabled;

        public HubiCProviderLoader()
        {
        }

        public override List<string> GetPaths()
        {
            var appDataPath = Directory.GetSpecialDirectory(SpecialFolder.ApplicationData);
            var dbPath = Path.Combine(appDataPath, "hubic", "settingsDB.sqlite");

            return TryGetPathFromDatabase(dbPath, out List<string> paths) ? paths : null;
        }

        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLite.SQLiteConnection conn)
        {
            // With SELECT *, ExecuteScalar takes the first column of the first matching row, so
            // the value used is whichever column comes first in sqlar_setting.
            var path = conn.ExecuteScalar<string>("SELECT * FROM sqlar_setting WHERE KEY = 'folder_path'");

            if (path == null)
            {
                return null;
            }

            // Conversion comes before the existence check, so the check runs on the converted
            // form.
            path = Path.ConvertToWindowsStylePath(path);

            return Directory.Exists(path) ? new List<string> { path } : null;
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            return "{A0284EE7-FF9E-4bfb-AA96-03C0FA1DE3CC}\r\nIconFile=Image\\HubiC.ico,0".GetBytes();
        }
    }
}
