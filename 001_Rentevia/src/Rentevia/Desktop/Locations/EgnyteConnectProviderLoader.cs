/*
 * Detects Egnyte Connect drives from the current user's registry. Each subkey under the locations
 * key is read, and its DriveLetter value becomes a root such as "E:\" when that drive exists.
 * Nothing is reported unless the EgnyteDrive process is running, and an empty result is returned
 * as null. Display names combine the network volume label with the drive letter, and the provider
 * is not enabled automatically when detected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using Rentevia.Common.IO;
using Microsoft.Win32;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    public class EgnyteConnectProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Relative to HKEY_CURRENT_USER; each subkey below it describes one location.
        /// </summary>
        static readonly string EGNYTE_CONNECT_LOCATION_REGISTRY_PATH = @"Software\EgnyteConnect\Locations";

        public EgnyteConnectProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.EgnyteConnect;

        public override bool SupportsMultipleLocations => true;

        public override bool AutoEnableOnDetection => false;

        public override bool SyncStatusEnabled => true;

        protected override string GetVirtualDesktopIniContentString()
        {
            // Returned verbatim as the desktop.ini text for the virtual folder.
            return @"[.ShellClassInfo]
CLSID={CE3E4CF0-98E0-11CE-9CAF-00AA006008E3}
InfoTip={92bad9d3-19c3-11e3-f87d-090cea2e6115}
[{392b706d-91d0-463a-9005-142b09802ef2}]
@=""egnytedefaultclass""";
        }

        public override string GetDisplayName(string path)
        {
            var driveLabel = DriveUtils.GetVolumeLabel(path, System.IO.DriveType.Network);
            // The leading space is part of the format, and invalid filename characters in the
            // label become '-'. A drive "E:\" with no label gives " (E:)"; path[0] assumes a
            // non-empty path.
            return string.Format(" {0} ({1}:)", Path.ReplaceInvalidFilenameChars(driveLabel ?? string.Empty, '-'), path[0]);
        }

        public override bool IsSyncAppRunning()
        {
            return Process.GetProcessesByName("EgnyteDrive").Length > 0;
        }

        public override List<string> GetPaths()
        {
            using (var registryRoot = Registry.CurrentUser.OpenSubKey(EGNYTE_CONNECT_LOCATION_REGISTRY_PATH))
            {
                try
                {
                    // A missing key or a stopped sync app both give null, even when the drives
                    // themselves exist.
                    if (registryRoot == null || !IsSyncAppRunning())
                    {
                        return null;
                    }

                    var paths = new List<string>();

                    foreach (var subKeyName in registryRoot.GetSubKeyNames())
                    {
                        using (var subKey = registryRoot.OpenSubKey(subKeyName))
                        {
                            // Subkeys that cannot be opened, or whose DriveLetter is missing or
                            // not a string, are skipped; "E" becomes "E:\".
                            var pathFromRegistry = subKey?.GetValue("DriveLetter") as string;
                            if (string.IsNullOrWhiteSpace(pathFromRegistry))
                            {
                                continue;
                            }

                            var path = pathFromRegistry + @":\";

                            if (!Directory.Exists(path))
                            {
                                continue;
                            }

                            paths.Add(path);
                        }
                    }

                    // An empty list is reported as null, the same result as no detection; registry
                    // errors are logged and also give null.
                    return paths.Count > 0 ? paths : null;
                }
                catch (Exception e)
                {
                    Log.ProviderDetection.Error(Name + ": Not able to read windows registry", e);
                    return null;
                }
            }
        }
    }
}
