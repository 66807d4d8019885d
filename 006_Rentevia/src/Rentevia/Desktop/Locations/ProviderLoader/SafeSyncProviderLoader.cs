/*
 * Reads the provider's drive letters from numbered registry values under the current user's UPDATE
 * subkey and returns them as a list. GetName builds a display name from a location's last path
 * segment.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Rentevia.Core.Annotations;
using Microsoft.Win32;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class SafeSyncProviderLoader : AbstractProviderLoader
    {
        public SafeSyncProviderLoader()
        {
        }
        public override bool SyncStatusEnabled => true;

        public override int ProviderId => ProviderIds.SafeSync;

        protected override string Name => "SafeSync";

        public override string Scheme => "U2hhcmVE{safesync}";

        protected override string ConfigIdentifier => "SafeSync";

        public override bool SupportsMultipleLocations => true;

        public override string GetName(string path)
        {
            var driveName = Path.GetFileName(path);
            // Returns the bare provider name when the last path segment equals it, ignoring case.
            // Otherwise the name is combined with that segment.
            var name = Name.ToLower() == driveName.ToLower() ? Name : Name + " (" + driveName;

            return name;
        }

        public override List<string> GetPaths()
        {
            try
            {
                using (var key = Registry.CurrentUser.OpenSubKey(@"Software\{safesync}"))
                {
                    if (key != null)
                    {
                        foreach (var subKeyName in key.GetSubKeyNames())
                        {
                            // Only the subkey named exactly UPDATE is read. The method returns
                            // while handling it, so no later subkeys are reached.
                            if (subKeyName != @"UPDATE")
                            {
                                continue;
                            }

                            var i = 1;
                            var pathList = new List<string>();

                            while (true)
                            {
                                // Builds the full key name
                                // HKEY_CURRENT_USER\Software\{safesync}\UPDATE\Config and reads
                                // drive_letter1, drive_letter2 and so on. Registry.GetValue
                                // returns the null default when the value or the key is missing.
                                var value = Registry.GetValue(Path.Combine("HKEY_CURRENT_USER", @"Software\{safesync}", subKeyName, @"Config"), string.Format("drive_letter{0}", i), null);
                                i++;
                                if (value != null)
                                {
                                    pathList.Add((string)value);
                                }

                                // The first missing index ends the scan. With drive_letter1 and
                                // drive_letter2 set and drive_letter3 absent, two paths are
                                // returned; with none set, the result is null.
                                if (value == null)
                                {
                                    return pathList.Count <= 0 ? null : pathList;
                                }
                            }
                        }
                    }
                    return null;
                }
            }
            catch (Exception)
            {
                // Any failure, including a value that is not a string, gives null.
                return null;
            }
        }
    }
}
