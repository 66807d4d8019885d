/*
 * Finds the single local folder of a sync client so the loader can report it as a location.
 * GetPaths returns null unless the client's process is running. It then reads an account id from a
 * registry key under the current user and opens a per-account subkey built from that id. The value
 * stored there becomes a folder path ending in a directory separator. The path is returned as a
 * one-item list only if that directory exists, and null otherwise.
 */
using System.Diagnostics;
using System.IO;
using Rentevia.Common.IO;
using Rentevia.Core.Annotations;
using Microsoft.Win32;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage.Declaration;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class LivedriveProviderLoader : AbstractProviderLoader
    {
        public LivedriveProviderLoader() { }

        public override Identifier Ids => ProviderIds.Livedrive;

        public override bool RemoveWhenNotExisting => false;

        public override AuthenticatorType StorageType => AuthenticatorType.Livedrive;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => false;

        public override bool IsSyncAppRunning()
        {
            // Any number of running processes with the looked-up name counts; zero matches means
            // the app is not running.
            return Process.GetProcessesByName(ResourceStrings.Lookup(-1056250521)).Length > 0;
        }

        public override string GetName(string path)
        {
            // Falls back to the loader's Name when no volume label is returned for the path.
            var name = DriveUtils.GetVolumeLabel(path, DriveType.Network) ?? Name;
            return name;
        }

        public override System.Collections.Generic.List<string> GetPaths()
        {
            // The process check comes first, so the registry is not read while the app is down;
            // callers get null here, not an empty list.
            if (!IsSyncAppRunning())
            {
                return null;
            }

            using (var keys = Registry.CurrentUser.OpenSubKey(ResourceStrings.Lookup(-1056256611)))
            {
                var accountId = keys?.GetValue(ResourceStrings.Lookup(-1056256586)) as string;

                // A missing key and a non-string value both end here, because of keys? and the
                // as-string cast.
                if (accountId == null)
                {
                    return null;
                }

                using (var key = keys.OpenSubKey(string.Format(ResourceStrings.Lookup(-1056256563), accountId)))
                {
                    string path;
                    path = key?.GetValue(ResourceStrings.Lookup(-1056256878)) as string;

                    if (path != null)
                    {
                        // The looked-up format receives the stored value and the separator
                        // character as its two arguments.
                        path = string.Format(ResourceStrings.Lookup(-1056256547), path, Path.DirectorySeparatorChar);
                    }

                    // Existence is checked on the formatted path, so the final path, not the raw
                    // registry value, must exist.
                    if (path == null || !Fenvivia.Common.IO.Directory.Exists(path))
                    {
                        return null;
                    }

                    return new System.Collections.Generic.List<string> { path };
                }
            }
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            return ResourceStrings.Lookup(-1056256542).GetBytes();
        }
    }
}
