/*
 * Stores settings as one file per id in a per-application folder under LocalApplicationData,
 * mapping each id to <id>.db. Save creates the folder on first use; Load, Stored and Remove do not
 * create it.
 */
using Alphaleonis.Win32.Filesystem;
using Fenvivia.Common.Storage.Settings;
using Path = System.IO.Path;

namespace Fenvivia.Common.Storage
{
    internal class SettingsStorageImpl : AbstractSettingsStorage
    {
        private readonly string _root;

        public SettingsStorageImpl()
        {
            // Removes every ".exe" occurrence from the domain name, so App.exe gives the folder
            // name App.
            var applicationName = System.AppDomain.CurrentDomain.FriendlyName.Replace(".exe", "");
            this._root = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), applicationName);
        }

        /// <summary>
        /// Returns true once the folder exists, even if it holds no files.
        /// </summary>
        public override bool AnyStored()
        {
            return Directory.Exists(_root);
        }

        public override void Save(string id, string content)
        {
            if (!Directory.Exists(_root))
            {
                Directory.CreateDirectory(_root);
            }
            File.WriteAllText(CombineWithRootAndAppendExtension(id), content);
        }

        public override string Load(string id)
        {
            return File.ReadAllText(CombineWithRootAndAppendExtension(id));
        }

        public override bool Stored(string id)
        {
            return File.Exists(CombineWithRootAndAppendExtension(id));
        }

        public override void Remove(string id)
        {
            File.Delete(CombineWithRootAndAppendExtension(id));
        }

        public override void Clear()
        {
            if (Directory.Exists(_root))
            {
                Directory.Delete(_root, true);
            }
        }

        private string CombineWithRootAndAppendExtension(string id)
        {
            // EndsWith here is case- and culture-sensitive, so prefs becomes prefs.db, prefs.db
            // stays as it is, and prefs.DB becomes prefs.DB.db.
            if (!id.EndsWith(".db"))
            {
                id = id + ".db";
            }
            return Path.Combine(_root, id);
        }
    }
}
