/*
 * Detects ownCloud sync folders by reading the client's config file while a process named owncloud
 * is running, trying the roaming config before the local legacy one. GetPathFromConfig, also used
 * by the Nextcloud loader, collects each existing local folder named by a key ending in localpath.
 * It skips folders whose name repeats and passes each folder's paused flag to
 * UpdateCloudFilesEnabled. Detected folders are kept when they stop being detected.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    public class OwnCloudProviderLoader : AbstractCloudFilesApiProviderLoader
    {
        private readonly Identifier id = ProviderIds.OwnCloud;
        public override Identifier Ids => id;
        private readonly bool supportsMultipleLocations = true;
        public override bool SupportsMultipleLocations => supportsMultipleLocations;
        private readonly bool syncStatusEnabled = false;
        public override bool SyncStatusEnabled => syncStatusEnabled;
        private readonly bool removeWhenNotExistingOrNoLongerDetected = false;
        public override bool RemoveWhenNotExistingOrNoLongerDetected => removeWhenNotExistingOrNoLongerDetected;

        private string OwnCloudLegacyConfig()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData), Name, Name.ToLower() + ".cfg");
        }

        private string OwnCloudClientConfig()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ApplicationData), Name, Name.ToLower() + ".cfg");
        }

        public override bool IsSyncAppRunning() => Process.GetProcessesByName("owncloud").Length != 0;

        public override string GetDisplayName(string path)
        {
            // Trims surrounding separators first. Names that do not start with Name are wrapped,
            // so Docs becomes Name followed by " [Docs]".
            string fileName = Path.GetFileName(path).Trim(Path.PathSeparatorChars);
            if (fileName != Name && !fileName.CaseInsensitiveStartsWith(Name))
            {
                return Name + " [" + fileName + "]";
            }
            return fileName;
        }

        protected List<string> GetPathFromConfig(string configPath)
        {
            // A missing config file and a config with no usable folder both give null, which lets
            // GetPaths try the next file.
            if (!File.Exists(configPath))
            {
                return null;
            }
            List<string> result = new List<string>();

            string[] lines = File.ReadAllLines(configPath);

            const string endMarkerName = "localpath";
            foreach (string line in lines)
            {
                // Only lines that split into exactly two non-empty parts around '=' count, so a
                // value that itself contains '=' is ignored.
                string[] splitted = line.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                if (splitted.Length == 2 && splitted.First().Trim().EndsWith(endMarkerName, StringComparison.OrdinalIgnoreCase))
                {
                    // The value is normalised by OwnCloudLegacyConfig, then converted to Windows
                    // separators and made uniform before any comparison.
                    string path = Path.GetUniformPath(Path.ConvertToWindowsStylePath(OwnCloudLegacyConfig(splitted.Last().Trim())));
                    string folderName = Path.GetFileName(path);
                    // A folder whose last segment matches that of an already accepted folder is
                    // skipped with a warning, so the first one wins.
                    if (result.Any(r => Path.GetFileName(r).CaseInsensitiveEquals(folderName)))
                    {
                        Log.ProviderDetection.Warn("Duplicate virtual folder found while detecting ownCloud folders: " + path, null);
                        continue;
                    }

                    if (Directory.Exists(path))
                    {
                        result.Add(path);

                        // For the key 0\Folders\1\localPath, removing localpath case-insensitively
                        // and appending paused gives 0\Folders\1\paused.
                        string pausePrefix = Regex.Replace(splitted.First(), endMarkerName, "", RegexOptions.IgnoreCase) + "paused";
                        // A line whose key equals the prefix plus "paused" and whose value is true counts as paused.
                        bool paused = lines.Any(l =>
                        {
                            string[] parts = l.Split(new char[] { '=' }, StringSplitOptions.RemoveEmptyEntries);
                            return parts.Length == 2 && parts.First().Trim() == pausePrefix.Trim()
                                && bool.TryParse(parts.Last().Trim(), out bool value) && value;
                        });
                        UpdateCloudFilesEnabled(path, paused);
                    }
                }
            }

            if (!result.Any())
            {
                return null;
            }
            return result;
        }

        private static string OwnCloudLegacyConfig(string path)
        {
            // Appends a backslash after a trailing slash, so C:/Users/me/ownCloud/ becomes
            // C:/Users/me/ownCloud/\. The [^:] lookbehind leaves a drive root such as C:/
            // unchanged.
            return Regex.Replace(path, @"(/[^/]+$)|(?<=[^:]/)/*$", delegate { return @"\"; });
        }

        public override List<string> GetPaths()
        {
            if (!IsSyncAppRunning())
            {
                return null;
            }

            // A null from the client config falls through to the legacy config path.
            return GetPathFromConfig(OwnCloudClientConfig()) ?? GetPathFromConfig(OwnCloudLegacyConfig());
        }
    }
}
