/*
 * Detects OneDrive for Business folders. GetPaths combines the base loader's next-generation paths
 * with a personal folder read from the registry and caches the result in oneDriveBusinessPaths.
 * GetDisplayName fills that cache on first use and builds a name that does not collide with the
 * other detected folders. Both run under oneDriveBusinessPathsLock. GetDisplayName can call
 * GetPaths while holding that lock because a C# lock is reentrant for the same thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;
using Microsoft.Win32;

namespace Rentevia.Desktop.Locations
{
    public class OneDriveForBusinessProviderLoader : AbstractOneDriveProviderLoader
    {
        private string[] oneDriveBusinessPaths;
        private readonly object oneDriveBusinessPathsLock = new object();

        /// <summary>
        /// Captures the GUID-shaped id that follows businessid= and is handed to the base loader as
        /// AccountSubkeyRegex.
        /// </summary>
        private readonly Regex oneDriveBusinessRegex = new Regex("businessid=([0-9A-Fa-f]{8}\\-[0-9A-Fa-f]{4}\\-[0-9A-Fa-f]{4}\\-[0-9A-Fa-f]{4}\\-[0-9A-Fa-f]{12})");

        public override Identifier Ids => ProviderIds.OneDriveForBusiness;

        protected override Regex AccountSubkeyRegex => oneDriveBusinessRegex;

        public override AbstractProviderLoader.Priority ActivationPriority => AbstractProviderLoader.Priority.VeryHigh;

        public override AuthenticatorType StorageType => AuthenticatorType.Graph;

        public override bool SyncStatusEnabled => true;
        public override bool SupportsMultipleLocations => true;
        public override bool ShareSecurePublicLinkSupported => true;
        public override bool MobileLocationLinkSupported => true;

        public override bool TryGetBusinessName(string path, out string businessName)
        {
            // Accepts a folder name made only of word characters and spaces: Sales Team yields
            // Sales Team, while a name containing a hyphen fails.
            Match match = Regex.Match(Path.GetFileName(path), @"^([\w ]+)$");
            if (!match.Success)
            {
                businessName = null;
                return false;
            }

            businessName = match.Groups[1].Value;
            return true;
        }

        public override bool IsSyncAppRunning() => Process.GetProcessesByName("OneDriveSetup").Length != 0;

        public override List<string> GetPaths()
        {
            lock (oneDriveBusinessPathsLock)
            {
                var paths = GetNextGenPaths();

                string personalPath = GetPersonalPath();
                // Adds the personal folder only when next-gen detection returned a list that lacks
                // it, compared case-insensitively; a null list stays null.
                if (personalPath != null && paths != null && !paths.Contains(personalPath, StringComparer.OrdinalIgnoreCase))
                {
                    paths.Add(personalPath);
                }

                // Caches an empty array rather than null when nothing was found, so GetDisplayName
                // does not rerun detection on every call.
                this.oneDriveBusinessPaths = paths?.ToArray() ?? Array.Empty<string>();
                return paths;
            }
        }

        string GetPersonalPath()
        {
            try
            {
                // Reads a multi-string value listing user folders; existingPaths is null when the
                // value is missing.
                string[] existingPaths = (string[])Registry.GetValue(
                    @"HKEY_CURRENT_USER\Software\Microsoft\OneDrive",
                    @"UserFolderEx",
                    null);
                var existingPathList = existingPaths?.ToList();
                if (existingPathList == null)
                {
                    return null;
                }

                // Drops any folder that the consumer OneDrive loader reports as its old personal
                // path.
                var oldPaths = new OneDriveProviderLoader().GetOldPath();
                if (oldPaths != null)
                {
                    existingPathList = existingPathList
                        .Where(p => !oldPaths.Any(oP => p.CaseInsensitiveEquals(oP)))
                        .ToList();
                }

                // SingleOrDefault throws when more than one listed folder exists on disk; the
                // catch below logs that and returns null.
                string configedPath = existingPathList.SingleOrDefault(Directory.Exists);
                return string.IsNullOrWhiteSpace(configedPath) ? null : configedPath;
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Error(Name + " (GetPersonalPath)", ex);
                return null;
            }
        }

        public override string GetDisplayName(string path)
        {
            lock (oneDriveBusinessPathsLock)
            {
                if (oneDriveBusinessPaths == null)
                {
                    GetPaths();
                }

                // With the legacy-name setting on and exactly one detected folder, the base
                // display name is used.
                if (Fenvivia.Common.Configuration.OneDriveBusinessForceLegacyName)
                {
                    if (oneDriveBusinessPaths?.Length == 1)
                    {
                        return base.GetDisplayName(path);
                    }
                }

                // Otherwise the name is made collision-free against every other cached folder.
                return LocationUtils.GetCollisionFreeFolderName(path, oneDriveBusinessPaths?.Except(new[] { path }).ToArray());
            }
        }
    }
}
