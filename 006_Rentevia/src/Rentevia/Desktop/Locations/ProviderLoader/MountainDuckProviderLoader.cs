/*
 * Finds a client's mounted folders by parsing the property-list profile files in its roaming
 * configuration folder. Profiles are read only while the client process is running. Each profile's
 * Default Path value is collected when that directory exists. GetName builds location names from
 * the network drive's volume label and drive letter. Detection is flagged as slow through
 * LongDetectionTime.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Xml.Linq;
using Rentevia.Common.IO;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations.ProviderLoader
{
    [UsedImplicitly]
    public class MountainDuckProviderLoader : AbstractProviderLoader
    {
        /// <summary>
        /// Backs LongDetectionTime, which is always true for this loader.
        /// </summary>
        private readonly bool longDetectionTime = true;

        public override Identifier Ids => ProviderIds.MountainDuck;

        public override bool SupportsMultipleLocations => true;

        public override bool SyncStatusEnabled => true;

        public override bool LongDetectionTime => longDetectionTime;

        public MountainDuckProviderLoader()
        {
        }

        public override byte[] GetVirtualDesktopIniContent()
        {
            return "{0E1402E0-A698-45a9-8FCB-52473231545F}\r\nIconFile=Image\\MountainDuck.ico,0".GetBytes();
        }

        public override string GetName(string path)
        {
            // Only a network drive's label is asked for; a null label is replaced by an empty
            // string below.
            var volumeLabel = DriveUtils.GetVolumeLabel(path, System.IO.DriveType.Network);
            // The name is the fixed prefix, the label with invalid file-name characters replaced
            // by '-', and the first character of the path; a label Work on path Z:\Work gives
            // MountainDuck-Work-Z. An empty path throws at path[0].
            var id = string.Format("MountainDuck-{0}-{1}", Path.ReplaceInvalidFilenameChars(volumeLabel ?? string.Empty, '-'), path[0]);

            return id;
        }

        public override bool IsSyncAppRunning()
        {
            // Any running process with this exact name counts as the client running.
            return Process.GetProcessesByName("Mountain Duck").Length > 0;
        }

        public override List<string> GetPaths()
        {
            try
            {
                var appDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Mountain.Duck", "Cyberduck");

                // Both the configuration folder and a running client are required; otherwise
                // nothing is reported.
                if (!Directory.Exists(appDataPath) || !IsSyncAppRunning())
                {
                    return null;
                }

                var paths = new List<string>();

                // Only direct entries of the folder with the profile extension, compared without
                // case, are parsed.
                foreach (var profilePath in Directory.GetFileSystemEntryInfos(appDataPath, false).Select(e => e.FullPath).Where(f => Path.GetExtension(f).CaseInsensitiveEquals(".cyberduckprofile")))
                {
                    var doc = XDocument.Load(profilePath);

                    // doc.Element("plist").Element("dict").Elements("key") would be the correct way to get all elements, but for some reason
                    // it doesn't work that way.

                    var docElements = doc.Descendants("dict")
                        .SelectMany(e => e.Elements("key").Zip(e.Elements("string"), (key, value) => new KeyValueTuple<XElement, XElement>(key, value)))
                        .SafeToDictionary(t => t.Key.Value, t => t.Value.Value, null);

                    // Inside each dict the n-th key element is paired with its n-th string
                    // element, and Zip drops whatever has no partner. Key text maps to value text,
                    // and a profile without Default Path is skipped.
                    if (!docElements.TryGetValue("Default Path", out var path))
                    {
                        continue;
                    }

                    // Empty values and directories that do not exist are left out.
                    if (!string.IsNullOrEmpty(path) && Directory.Exists(path))
                    {
                        paths.Add(path);
                    }
                }

                // No valid profile gives null, the same result as no client.
                if (paths.Count == 0)
                {
                    return null;
                }

                return paths;
            }
            catch (Exception e)
            {
                // Any failure, such as malformed XML, discards the paths collected so far: the
                // error is logged and null is returned.
                Log.Settings.Error(string.Format("Could not load {0} paths.", Name), new object[] { });
                Log.Settings.Error(e);
                return null;
            }
        }
    }
}
