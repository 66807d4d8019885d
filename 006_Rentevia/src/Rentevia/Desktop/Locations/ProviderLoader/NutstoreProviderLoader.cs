/*
 * Reads a sync client's roots from the cached JSON responses stored in its user.db SQLite file in
 * roaming application data. GetPaths uses the file's existence as the sign that the client is
 * installed. The base class's GetPathFromDatabase then calls ReadPathFromDatabaseConnection, which
 * walks every quota_json_ table and pulls storage_dir from each response. Roots are filtered by
 * existence and deduplicated by folder name. GetName then prefixes the provider name to each root
 * folder name.
 */
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Helpers;
using Fenvivia.Common.Serialization;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class NutstoreProviderLoader : AbstractSQLiteProviderLoader
    {
        public override Identifier Ids => ProviderIds.Nutstore;

        public override bool SupportsMultipleLocations => true;

        public override bool SyncStatusEnabled => false;

        public override byte[] GetVirtualDesktopIniContent()
        {
            return "[{474444FA-0E8D-4A74-B94D-C0DDFB3B1537}]\r\nPath=%SystemSpecialFolders%\\Local,CSIDL_LOCAL_APPDATA\r\nPath=Nutstore,Koofr,Storegate\r\n[ExtShellFolderViews]\r\n{C1F596E4-196E-44B2-B40A-B5183448F719}={C1F596E4-196E-44B2-B40A-B5183448F719}\r\n{0CD17D1F-8B21-4ced-9DA6-AC90D285AA0F}={0CD17D1F-8B21-4ced-9DA6-AC90D285AA0F}\r\n{6420A7AC-5B13-4D76-9557-132FEC3BFBEA}={6420A7AC-5B13-4D76-9557-132FEC3BFBEA}\r\n{A0284EE7-FF9E-4bfb-AA96-03C0FA1DE3CC}={A0284EE7-FF9E-4bfb-AA96-03C0FA1DE3CC}\r\n{E6DBA53B-9B36-41b0-BA3D-CDEB8723F728}={E6DBA53B-9B36-41b0-BA3D-CDEB8723F728}\r\n{5A7B0E4B-BD24-4fbc-8DEE-585DA036C84A}={5A7B0E4B-BD24-4fbc-8DEE-585DA036C84A}\r\n{47ED225B-966A-4356-8B23-D914D74D8AE5}={47ED225B-966A-4356-8B23-D914D74D8AE5}\r\n{474444FA-0E8D-4A74-B94D-C0DDFB3B1537}={474444FA-0E8D-4A74-B94D-C0DDFB3B1537}\r\n{E0AA147A-8B07-45dc-ADE3-66C9875F3037}={E0AA147A-8B07-45dc-ADE3-66C9875F3037}\r\n{2E5C6D18-1C24-4E08-BE17-3BC26CFB497D}={2E5C6D18-1C24-4E08-BE17-3BC26CFB497D}\r\n{0E1402E0-A698-45a9-8FCB-52473231545F}={0E1402E0-A698-45a9-8FCB-52473231545F}\r\n[.ShellClassInfo]\r\nCLSID={E0AA147A-8B07-45dc-ADE3-66C9875F3037}".GetBytes();
        }

        public override List<string> GetPaths()
        {
            // The path is computed once per memoizer key and reused on later calls.
            var dbPath = Memoizer.Execute<string>(string.Format("FileSystemStorage.{0}.GetPaths", "Nutstore"), () =>
                Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ApplicationData), "Nutstore", "config", "user.db"));

            // Nutstore does not delete it from database, when removing the path.
            // To detect whether Nutstore is being used at all, we will look for the config file used by Nutstore.
            return File.Exists(dbPath) ? GetPathFromDatabase(dbPath) : null;
        }

        public override string GetName(string path)
        {
            // The last path segment with separators trimmed is compared with the provider name;
            // for D:\Work the name is Work.
            var name = Path.GetFileName(path).Trim(Path.PathSeparatorChars);

            if (name != this.Name)
            {
                // Example: a root folder named Work yields the provider name followed by a space
                // and Work.
                return $"{this.Name} {name}";
            }

            // A folder named exactly like the provider falls back to the base naming.
            return base.GetName(path);
        }

        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLite.SQLiteConnection conn)
        {
            // Each table whose name starts with quota_json_ is one response source; with none the
            // loader reports nothing.
            var tables = conn.TableNames().Where(t => t.StartsWith("quota_json_")).ToArray();

            if (!tables.Any())
            {
                return null;
            }

            var paths = new List<string>();
            foreach (var table in tables)
            {
                // Double quotes in the table name are doubled so that it stays a single quoted
                // identifier; only the first row's response is read.
                var responseJson = conn.ExecuteScalar<string>($"SELECT response FROM \"{table.Replace("\"", "\"\"")}\"");

                if (responseJson == null)
                {
                    continue;
                }

                var response = JsonParser.Instance.ReadDictionary(responseJson);
                // A storage_dir value that is not a string becomes null through the as cast and is
                // skipped below.
                var path = response["storage_dir"] as string;

                // no directory
                // no top level directory
                // directory does not exist
                if (path == null || path.Contains(Path.DirectorySeparatorChar.ToString()) || !Directory.Exists(path))
                {
                    continue;
                }

                var name = Path.GetFileName(path);

                // Roots are compared by their final folder name: the first root with a name is
                // kept, and later ones are logged and skipped.
                if (paths.Any(p => Path.GetFileName(p) == name))
                {
                    Log.Settings.Warn(string.Format("{0} has two Sync-Roots with the same name. Path: {1}", "Nutstore", path));
                    continue;
                }

                paths.Add(path);
            }

            // An empty list becomes null, so callers see either roots or nothing.
            return paths.Any() ? paths : null;
        }
    }
}
