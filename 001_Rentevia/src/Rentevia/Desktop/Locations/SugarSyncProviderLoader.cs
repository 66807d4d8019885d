using System.Collections.Generic;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Microsoft.Win32;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Locations
{
    public class SugarSyncProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Gets the unique identifier of the provider
        /// </summary>
        public override Identifier Ids => ProviderIds.SugarSync;

        /// <summary>
        /// Gets value indicating whether this provider supports synchronization status checks
        /// </summary>
        public override bool SyncStatusEnabled => true;

        /// <summary>
        /// Gets value indicating whether this provider supports multiple locations
        /// </summary>
        public override bool SupportsMultipleLocations => true;

        /// <summary>
        /// Gets the content string for virtual desktop.ini
        /// </summary>
        /// <returns>Desktop.ini content string</returns>
        protected override string GetVirtualDesktopIniContentString()
        {
            return "IconResource=sugarsync.ico,0\n";
        }

        public override string GetDisplayName(string path)
        {
            var directoryName = Path.GetFileName(path);
            // When the folder carries the default name, only the provider name is shown. Otherwise
            // the folder name is appended.
            if (directoryName.CaseInsensitiveEquals(df.aof(1695636367)))
            {
                return Name;
            }
            else
            {
                return Name + ": " + directoryName;
            }
        }

        public override List<string> GetPaths()
        {
            // The registry folder is used only when it is non-blank and exists. Otherwise the
            // default folder under Documents is tried.
            var repository = Registry.CurrentUser.OpenSubKey(@"Software\SugarSync");
            if (repository != null)
            {
                var managedPath = repository.GetValue(@"Local_Folder_Path") as string;
                if (!string.IsNullOrWhiteSpace(managedPath) && Directory.Exists(managedPath))
                {
                    return new List<string> {managedPath};
                }
            }

            return GetSimplePath();
        }

        public List<string> GetSimplePath()
        {
            // The default folder's name is a hidden value; without it the path would be the
            // Documents folder itself, which is no sync folder.
            if (string.IsNullOrEmpty(df.aof(1695636367)))
            {
                return null;
            }

            var path = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), df.aof(1695636367));
            if (!Directory.Exists(path))
            {
                return null;
            }
            else
            {
                return new List<string> {path};
            }
        }
    }
}
