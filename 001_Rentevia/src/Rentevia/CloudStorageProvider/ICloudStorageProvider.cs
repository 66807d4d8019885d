/*
 * Defines the shared contract and logic for cloud storage clients. Each subclass supplies names,
 * icon, website and a DetectFolder implementation; the base wraps DetectFolder in GetFolder, which
 * turns failures into null and nonexistent paths into an empty string. RenteViaFolders and
 * ContainsRenteViaFolder search the folder GetFolder returns for marker files, and
 * IsApplictionInstalled checks subkeys under three registry locations against ApplicationNames.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Linq;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using System.Drawing;
using System.IO;
using System.Resources;
using System.Windows.Forms;
using Microsoft.Win32;

#endregion

namespace RenteVia.CloudStorageProvider
{
    /// <summary>
    /// This is the ICloudStorageProvider class.
    /// </summary>
	public abstract class ICloudStorageProvider
	{
        /// <summary>
        /// Compared case-insensitively against a registry value in IsApplictionInstalled; a match
        /// with any one name counts as installed.
        /// </summary>
        public abstract string[] ApplicationNames { get; }
        public abstract string DisplayName { get; }
        public abstract bool IsFolderDetectable { get; }
        public abstract Image Icon { get; }
        protected abstract string DefaultFolderName { get; }

        /// <summary>
        /// Returns the detected folder if it exists, an empty string if DetectFolder produced a
        /// path that does not exist, and null after logging when DetectFolder or the existence
        /// check throws.
        /// </summary>
        public string GetFolder()
        {
            try
            {
                string folder = DetectFolder();


                // If folder could not be resolved, return empty path
                if (!Directory.Exists(folder))
                {
                    return string.Empty;
                }

                return folder;
            }
            catch (Exception ex)
            {
                Logger.Error(StringTable.Get(458368086) + ex);

                return null;
            }
        }

        protected abstract string DetectFolder();

        public bool ContainsRenteViaFolder
        {
            // Runs the full recursive search each time it is read.
            get { return RenteViaFolders.Count() > 0; }
        }

        /// <summary>
        /// Recursively lists every file under the sync folder and keeps those named like either
        /// marker file. When GetFolder returns empty or null, the Directory call throws, so check
        /// ContainsRenteViaFolder only for providers whose folder was found.
        /// </summary>
        public List<FileInfo> RenteViaFolders
        {
            get {
                // GetFolder runs again here, so detection is repeated on every access; file names
                // must match a marker exactly, case included.
                var files = from f in Directory.GetFiles(GetFolder(), StringTable.Get(458368054), SearchOption.AllDirectories).Select(f => new FileInfo(f))
                            where f.Name.Equals(RenteViaFiles.MarkerFileName) || f.Name.Equals(RenteViaFiles.AlternateMarkerFileName)
                            select f;

                return files.ToList();
            }
        }

        public virtual bool IsApplictionInstalled()
        {
            try
            {
                // Each of the three blocks scans one registry location; a missing key or subkey
                // throws, the empty catch skips the rest of that location and the next one is
                // tried.
                RegistryKey softwareKey = Registry.CurrentUser.OpenSubKey(StringTable.Get(458368032));
                foreach (string subKeyName in softwareKey.GetSubKeyNames())
                {
                    RegistryKey subKey = softwareKey.OpenSubKey(subKeyName);
                    string displayName = subKey.GetValue(StringTable.Get(458367978)) as string;

                    if (ApplicationNames.Contains(displayName, StringComparer.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(StringTable.Get(458368032));
                foreach (string subKeyName in softwareKey.GetSubKeyNames())
                {
                    RegistryKey subKey = softwareKey.OpenSubKey(subKeyName);
                    string displayName = subKey.GetValue(StringTable.Get(458367978)) as string;

                    if (ApplicationNames.Contains(displayName, StringComparer.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            try
            {
                RegistryKey softwareKey = Registry.LocalMachine.OpenSubKey(StringTable.Get(458367964));
                foreach (string subKeyName in softwareKey.GetSubKeyNames())
                {
                    RegistryKey subKey = softwareKey.OpenSubKey(subKeyName);
                    string displayName = subKey.GetValue(StringTable.Get(458367978)) as string;

                    if (ApplicationNames.Contains(displayName, StringComparer.OrdinalIgnoreCase))
                    {
                        return true;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached only when no subkey in any of the three locations matched.
            return false;
        }

        public abstract string Website { get; }

        public override string ToString()
        {
            // Calls IsApplictionInstalled and GetFolder, so formatting reads the registry and the
            // file system.
            return string.Format(StringTable.Get(458367890), DisplayName, IsFolderDetectable, DefaultFolderName, IsApplictionInstalled(), GetFolder());
        }
    }
}
