/*
 * Finds the cloud drive client's one sync folder by reading a JSON index file in the user's
 * roaming application data folder. GetPaths looks in a fixed subfolder there and takes the first
 * non-directory entry whose name matches a braced GUID pattern. It parses that file and returns
 * its "SyncRoot" value as a one-element list. A missing folder, index file or sync root, or any
 * exception, gives null rather than an empty list.
 */
using Rentevia.Core.Annotations;
using Newtonsoft.Json;
using Fenvivia.Common.IO;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Rentevia.Desktop.Locations
{
    [UsedImplicitly]
    public class AmazonDriveProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Only uppercase hex digits inside braces match, and the pattern is unanchored, so a GUID
        /// anywhere in a file name counts.
        /// </summary>
        private static readonly Regex Guid = new Regex(@"\{[0-9A-F]{8}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{4}-[0-9A-F]{12}\}");

        public override Identifier Ids => ProviderIds.AmazonDrive;

        #region Default Values/Functions

        public override bool SupportsMultipleLocations => false;

        public override bool SyncStatusEnabled => false;

        #endregion

        #region Functions

        public override List<string> GetPaths()
        {
            try
            {
                var appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Amazon Cloud Drive");
                if (!Directory.Exists(appDataPath))
                {
                    return null;
                }

                // Only the first file whose name matches the GUID pattern is used; any later
                // matches are ignored.
                var indexFile = Directory.GetFileSystemEntryInfos(appDataPath, false).Where(i => Guid.IsMatch(i.FileName)).FirstOrDefault(i => !i.IsDirectory)?.FullPath;
                if (!File.Exists(indexFile))
                {
                    Log.Settings.Warn($"no index file found for '{Name}'");
                    return null;
                }

                dynamic json = JsonConvert.DeserializeObject(File.ReadAllText(indexFile));
                // A missing SyncRoot key yields null here, which the Directory.Exists check below
                // turns into a null result.
                string path = json["SyncRoot"];

                return Directory.Exists(path) ? new List<string> { path } : null;
            }
            catch (Exception ex)
            {
                // The message and then the exception are logged, and the loader reports no paths.
                Log.Settings.Warn($"{Name} has no valid installation");
                Log.Settings.Warn(ex);

                return null;
            }
        }

        #endregion
    }
}
