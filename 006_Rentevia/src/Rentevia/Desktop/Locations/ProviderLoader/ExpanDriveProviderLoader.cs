using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Common.IO;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Serialization;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class ExpanDriveProviderLoader : AbstractProviderLoader
    {
        public ExpanDriveProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.ExpanDrive;

        public override bool SupportsMultipleLocations => true;

        public override bool SyncStatusEnabled => true;

        public override string GetName(string path)
        {
            // Get label of first network drive
            var firstNetworkDriveLabel = DriveUtils.GetVolumeLabel(path, System.IO.DriveType.Network);

            // Add drive letter
            var name = $"{Fenvivia.Common.IO.Path.ReplaceInvalidFilenameChars(firstNetworkDriveLabel ?? string.Empty, '-')} ({path[0]})";
            return name;
        }

        public override bool IsSyncAppRunning()
        {
            return System.Diagnostics.Process.GetProcessesByName("ExpanDrive").Length > 0;
        }

        public override List<string> GetPaths()
        {
            try
            {
                // Location of ExpanDrive Configuration
                var databasePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "ExpanDrive", "applicationstorageconfig.json");

                // Drives are only reported while ExpanDrive runs, since its drive letters exist
                // only then.
                if (!System.IO.File.Exists(databasePath) || !this.IsSyncAppRunning())
                {
                    return null;
                }

                var result = new List<string>();

                // The whole file is to be parsed into a JSON string
                var data = System.IO.File.ReadAllText(databasePath);

                // Content of the JSON string is contained in a value
                var jsonString = $"{{\"content\":{data}}}";

                // If the top level is not an array, the cast gives null and the loop throws, which
                // the catch logs before returning null.
                var objectList = (JsonParser.Instance.ReadDictionary(jsonString).First().Value) as List<object>;

                // Access to a certain drive context path from a JSON object
                foreach (var entry in objectList)
                {
                    var drive = entry as Dictionary<string, object>;

                    // Drive context path
                    var driveContext = drive["FileLocation"] as string;

                    if (string.IsNullOrEmpty(driveContext))
                    {
                        // ExpanDrive user is logged out, device is suspending or hibernating
                        continue;
                    }

                    // FileLocation holds a bare drive letter, e.g. "E" is checked as "E:\", and
                    // the root "E:\" is what gets stored.
                    var validDriveContext = $"{driveContext}:\\";
                    bool isDCPresent = System.IO.Directory.Exists(validDriveContext);

                    if (isDCPresent)
                    {
                        result.Add(validDriveContext);
                    }
                }

                if (result.Count == 0)
                {
                    return null;
                }

                return result;
            }
            catch (Exception ex)
            {
                Log.Settings.Error($"Failed to read {this.Name} path.");
                Log.Settings.Error(ex);
                return null;
            }
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            // Network icon is associated with the first drive
            var icons = Path.Combine(LocalApplicationDataPath, @"Microsoft\Explorer\Thumbcache_256.db");
            // Icon resource 68 and index 2 point into the Explorer thumbnail cache file in local
            // app data.
            return ($"[.ShellClassInfo]\r\n" +
                $"ConfirmFileOp=0\r\n" +
                $"IconFile={icons}\r\n" +
                $"IconResource={icons},68\r\n" +
                $"IconIndex=2\r\n").GetBytes();
        }
    }
}
