/*
 * Reads a provider's local sync folders from a key=value text config file. It checks the file in
 * the user configuration folder first and falls back to the one under the Live special folder.
 * Each line whose key ends in "syncfolder" yields a normalized Windows-style path, which is kept
 * only if the directory exists and its last segment is not already taken. Derived loaders reuse
 * the static parser with their own config locations, and GetName builds display names from the
 * folder's last segment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Configuration;
using Fenvivia.Common.Configuration.Utils;
using Fenvivia.Common.Extensions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

namespace Rentevia.Desktop.Locations
{
    public class OwnCloudProviderLoader : AbstractProviderLoader
    {
        private readonly AbstractProviderLoader.Identifier ids = AbstractProviderLoader.ProviderIds.OwnCloud;
        private readonly bool supportsMultipleLocations = true;
        private readonly bool syncStatusEnabled = false;

        public OwnCloudProviderLoader()
        {
        }

        public override AbstractProviderLoader.Identifier Ids => this.ids;

        public override bool SupportsMultipleLocations => this.supportsMultipleLocations;

        public override bool SyncStatusEnabled => this.syncStatusEnabled;

        private string GetLiveConfigPath()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.Live), this.Name, $"{this.Name.ToLower()}.cfg");
        }

        private string GetUserConfigPath()
        {
            return Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.UserCfg), this.Name, $"{this.Name.ToLower()}.cfg");
        }

        [NotNull]
        public override string GetName(string path)
        {
            // Separator characters are trimmed from both ends of the file name taken from the
            // path.
            var foldername = Path.GetFileName(path)
                                 .Trim(Path.PathSeparatorChars);

            // If Name is "Abc", a folder named "Abc" or "abc-work" is returned unchanged. A folder
            // named "Docs" is passed with Name into the localized account-folder format.
            return foldername == this.Name || foldername.CaseInsensitiveStartsWith(this.Name) ? foldername : string.Format(LocalizableStrings.ProviderAccountFolderName, this.Name, foldername);
        }

        [CanBeNull]
        protected static List<string> GetPathFromConfig(string configPath)
        {
            // A missing file returns null rather than an empty list, which lets GetPaths fall back
            // to the other config.
            if (!File.Exists(configPath))
            {
                return null;
            }

            // Notice: this parser deviates a little from the own cloud known settings
            // syncFolder = "C:\Users\...User...\ownCloud".
            const string targetKeySuffix = "syncfolder";
            List<string> validPaths = new List<string>() ;
            string[] validLines = File.ReadAllLines(configPath);
            foreach (string validLine in validLines)
            {
                // A line with no '=' or with an empty side yields fewer than two entries. A value
                // containing a further '=' yields more than two. All of these lines are skipped.
                string[] keyPair =
                    validLine.Split(new[] {'='}, StringSplitOptions.RemoveEmptyEntries); // sync-Path
                if (keyPair.Length != 2)
                {
                    continue; // Unknown property, should only be comments, empty lines, or sync paths
                }

                // Matching by suffix, case-insensitively, accepts keys like
                // "0\Folders\1\localPath"-style prefixed entries ending in "syncfolder"; a key
                // spelled "syncFolder" also passes this check.
                if (!keyPair.First().Trim().EndsWith(targetKeySuffix, StringComparison.OrdinalIgnoreCase))
                {
                    continue; // Property but not our target key
                }

                // The value is converted to Windows separators and normalized before both the name
                // check and the existence check.
                string path = Path.GetUniformPath(keyPair.Last().Trim().ConvertToWindowsStylePath());

                string fileName = Path.GetFileName(path);
                // Names are compared by last segment with ordinal, case-sensitive equality, so the
                // first existing folder with a given name wins. Only folders already accepted
                // count, because a path whose directory is missing is never added.
                if (validPaths.Any(u => Path.GetFileName(u) == fileName))
                {
                    Log.Settings.Warn(
                        $"Ignoring duplicate sync-folder {path} (name might clash when replacing its invalid chars with '-' which is mandatory for {Constants.AppNameMobile} file-system).");
                    continue;
                }

                if (Directory.Exists(path))
                {
                    validPaths.Add(path);
                }
            }

            // An empty list becomes null, so a config naming only missing folders behaves like a
            // missing config.
            return validPaths.AnyEnumerable() ? validPaths : null;
        }

        public override List<string> GetPaths()
        {
            return GetPathFromConfig(this.GetUserConfigPath()) ?? GetPathFromConfig(this.GetLiveConfigPath());
        }
    }
}
