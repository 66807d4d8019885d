/*
 * Finds the sync client's mapped drives by reading the current user's registry. GetPaths opens
 * each subkey under the key, reads its DriveLetter value and keeps roots such as "E:\" that exist
 * on disk. It returns null when the key is missing, the client process is not running, no root
 * qualifies, or reading throws. The other members tell the host that this provider allows several
 * locations and shows sync status, and they supply folder view settings and a display name made
 * from the volume label and drive letter.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using Microsoft.Win32;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using Rentevia.Common.IO;
using Rentevia.Core.Annotations;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
	public class EgnyteConnectProviderLoader : AbstractProviderLoader
	{
        /// <summary>
        /// Relative to HKEY_CURRENT_USER, since GetPaths opens it from Registry.CurrentUser.
        /// </summary>
        private static readonly string LOCATION_REGISTRY_PATH = @"SOFTWARE\Egnyte, Inc.\Client\DriveLocations";

        public override Identifier Ids
        {
            get { return ProviderIds.EgnyteConnect; }
        }

        public override bool SupportsMultipleLocations
        {
            get { return true; }
        }

        public override bool SyncStatusEnabled
        {
            get { return true; }
        }

        public override byte[] GetVirtualDesktopIniContent()
	    {
	        // Folder view settings with Mode and Vid left blank, returned as bytes through the
	        // GetBytes extension.
	        return @"[ViewState]
Mode=
Vid=
FolderType=Generic
".GetBytes();
	    }

	    public override string GetName(string path)
	    {
	        // May be null, so the next line substitutes an empty string before replacing
	        // characters.
	        var volumeName = DriveUtils.GetVolumeLabel(path, DriveType.Network);
            // Keeps the leading space and appends the path's first character, so a label "Team
            // Drive" on "E:\" gives " Team Drive-E". The path must not be empty.
            return string.Format(" {0}-{1}", Fenvivia.Common.IO.Path.ReplaceInvalidFilenameChars(volumeName ?? string.Empty, '-'), path[0]);
	    }

	    public override bool IsSyncAppRunning()
        {
            return Process.GetProcessesByName("EgnyteClient").Any();
	    }

        public override List<string> GetPaths()
        {
            using (var registry = Registry.CurrentUser.OpenSubKey(LOCATION_REGISTRY_PATH))
            {
                try
                {
                    // Registry entries left behind after the client stops yield no paths, because
                    // the process check fails.
                    if (registry == null || !this.IsSyncAppRunning())
                    {
                        return null;
                    }

                    var locations = new List<string>();
                    foreach (var key in registry.GetSubKeyNames())
                    {
                        using (var drive = registry.OpenSubKey(key))
                        {
                            // A subkey that cannot be opened, or a DriveLetter that is not a
                            // string, becomes null and the subkey is skipped.
                            var driveLetter = drive?.GetValue("DriveLetter") as string;
                            if (string.IsNullOrWhiteSpace(driveLetter))
                            {
                                continue;
                            }

                            // A DriveLetter of "E" gives the root "E:\".
                            var path = string.Format(@"{0}:\", driveLetter);
                            if (Directory.Exists(path))
                            {
                                locations.Add(path);
                            }
                        }
                    }

                    // An empty list becomes null, so callers have to handle only one "no
                    // locations" result.
                    return locations.Count != 0 ? locations : null;
                }
                catch (Exception ex)
                {
                    // Logs which provider failed, then the exception, and returns null like the
                    // other failure cases.
                    Log.Settings.Error(string.Format("{0} locations -> loading from registry failed", this.Name));
                    Log.Settings.Error(ex);
                    return null;
                }
            }
        }
	}
}
