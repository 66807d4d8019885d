/*
 * Detects Microsoft Teams channel folders inside the SharePoint sync roots found by the base
 * loader and exposes one virtual main folder per SharePoint path as a desktop location. GetPaths
 * rebuilds these folders and caches one MicrosoftTeamsAppWrapper per SharePoint path in
 * sharePointApps. GetChannelName and GetSharePointPath read that cache and call GetPaths again
 * when a lookup misses. Static helpers recognise the per-app data folder inside a channel path and
 * pair a Teams location with the plain SharePoint location it maps to. Every encryption,
 * decryption and permission check is refused by throwing.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Desktop.Exceptions;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Path = Fenvivia.Common.IO.Path;
using File = Fenvivia.Common.IO.File;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using SpecialFolder = Fenvivia.Common.IO.SpecialFolder;

namespace Rentevia.Desktop.Locations
{
    public class MicrosoftTeamsProviderLoader : SharePointProviderLoader
    {
        /// <summary>
        /// Lives in the settings directory. GetPaths creates it as a directory, not a file, and
        /// sets the read-only attribute on it before building any virtual folder.
        /// </summary>
        private static readonly string virtualDesktopIniPath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.RenteviaSettings), "MSTeams-VirtualDesktop.ini");

        /// <summary>
        /// Read on every call rather than cached, so all app-data folder names built from it follow
        /// the current application server's value.
        /// </summary>
        internal static string GetMSTeamsAppId()
        {
            return Core.KeyServer.ApplicationServer.Current.MSTeamsAppId;
        }

        /// <summary>
        /// Holds one wrapper per SharePoint path. GetOrAdd creates each wrapper lazily, and the
        /// wrappers persist across GetPaths calls, so later lookups and folder updates reuse the
        /// same wrapper instance.
        /// </summary>
        private readonly ConcurrentDictionary<SharePointPath, MicrosoftTeamsAppWrapper> sharePointApps = new ConcurrentDictionary<SharePointPath, MicrosoftTeamsAppWrapper>();

        private static MicrosoftTeamsAppWrapper InitializeMicrosoftTeamsAppWrapper(SharePointPath sharePointPath) => new MicrosoftTeamsAppWrapper(sharePointPath);

        private readonly bool detectionCanBeTimeConsuming = true;

        public MicrosoftTeamsProviderLoader()
        {
        }

        public override Identifier Ids => ProviderIds.MicrosoftTeams;
        /// <summary>
        /// Casts to int and subtracts one, so this loader's priority value sits one step below that
        /// of the SharePoint loader it derives from.
        /// </summary>
        public override Priority ActivationPriority => (Priority)((int)base.ActivationPriority - 1);
        public override bool LongDetectionTime => detectionCanBeTimeConsuming;
        protected override string GetVirtualDesktopIniContentString() => "CLSID={F47A9AAA-1AD9-44A2-A1BD-D26A7D1B6DA4}\r\nConfirmFileOp=0\r\n";

        public override string GetDisplayName(string path) => GetFolderName(path);

        /// <summary>
        /// For a path ending in Sales, the result is Name followed by " - Sales"; GetDisplayName
        /// returns the same text.
        /// </summary>
        public override string GetFolderName(string path) => $"{Name} - {Path.GetFileName(path)}";

        public override List<string> GetPaths()
        {
            // Holds _sharePointSyncPathsLock for the whole rebuild, so concurrent GetPaths calls,
            // including those made from the lookup methods below, run one at a time.
            lock (_sharePointSyncPathsLock)
            {
                var sharePointPaths = GetSharePointGraphSyncRootPaths();
                // No SharePoint sync roots means no Teams locations, so null is returned before
                // anything is created on disk.
                if (sharePointPaths == null)
                {
                    return null;
                }

                try
                {
                    // The settings entry is created only when it does not yet exist. A failure
                    // while creating the parent, creating the entry or setting the read-only flag
                    // is logged and aborts the whole detection with null.
                    if (!Directory.Exists(virtualDesktopIniPath))
                    {
                        Directory.CreateIfNotExists(Path.GetDirectoryName(virtualDesktopIniPath));
                        Directory.Create(virtualDesktopIniPath);
                        Fenvivia.Common.IO.FileAttributes attributes = File.GetAttributes(virtualDesktopIniPath);
                        File.SetAttributes(virtualDesktopIniPath, attributes | Fenvivia.Common.IO.FileAttributes.ReadOnly);
                    }
                }
                catch (Exception ex)
                {
                    Fenvivia.Common.Logging.Log.ProviderDetection.Error($"Failed to create virtual {Name} folder '{virtualDesktopIniPath}'", ex);
                    return null;
                }

                var paths = new List<string>();
                foreach (var sharePointPath in sharePointPaths)
                {
                    try
                    {
                        MicrosoftTeamsAppWrapper sharePointApp = sharePointApps.GetOrAdd(sharePointPath, InitializeMicrosoftTeamsAppWrapper);

                        // Actual items and folders are read from the drive as it stands, while
                        // expected ones are derived from the base loader's sync paths.
                        // UpdateFolders receives both pairs.
                        List<AbstractGraphItem> actualGraphItems = AbstractGraphItem.FromDrive(sharePointApp);
                        List<MicrosoftTeamsFolder> actualFolders = MicrosoftTeamsFolder.FromGraphItems(actualGraphItems);

                        List<MicrosoftTeamsFolder> expectedFolders = MicrosoftTeamsFolder.FromPaths(sharePointApp, _sharePointSyncPaths);
                        List<AbstractGraphItem> expectedGraphItems = AbstractGraphItem.FromGraphItem(sharePointApp, expectedFolders);

                        // The virtual main folder is created before UpdateFolders runs, and only
                        // when at least one expected item exists.
                        if (expectedGraphItems.Count > 0)
                        {
                            Directory.CreateIfNotExists(sharePointApp.VirtualMainPath);
                        }

                        sharePointApp.UpdateFolders(actualGraphItems, expectedGraphItems, actualFolders, expectedFolders);

                        // A SharePoint path with expected items becomes a location. One without
                        // expected items has its virtual main folder deleted recursively and is
                        // left out.
                        if (expectedGraphItems.Count > 0)
                        {
                            paths.Add(sharePointApp.VirtualMainPath);
                        }
                        else
                        {
                            Directory.DeleteIfExists(sharePointApp.VirtualMainPath, true, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure for one SharePoint path is logged and skipped, so locations
                        // from the other paths are still returned.
                        Fenvivia.Common.Logging.Log.ProviderDetection.Error($"Failed to update folders for '{sharePointPath}'", ex);
                    }
                }

                // Returns null instead of an empty list when no SharePoint path produced a
                // location, matching the early null returns above.
                return paths.Count > 0 ? paths : null;
            }
        }

        /// <summary>
        /// Finds the wrapper that resolves this physical path (the lookup may already run GetPaths
        /// once on a miss), then asks that wrapper for the name. If it still cannot resolve the
        /// name, one more GetPaths runs before giving up. Throws tenant-not-found when no wrapper
        /// matches, and channel-not-found when the matched wrapper no longer resolves the path
        /// after the refresh.
        /// </summary>
        public string GetChannelName(string physicalPath)
        {
            var sharePointApp = TryGetSharePointAppWrapperWithUpdateByPath(p => p.TryGetChannelName(physicalPath, out _));
            if (sharePointApp == null)
            {
                throw new MicrosoftTeamsTenantNotFoundException(physicalPath);
            }

            if (sharePointApp.TryGetChannelName(physicalPath, out string channelName))
            {
                return channelName;
            }

            GetPaths();

            if (sharePointApp.TryGetChannelName(physicalPath, out channelName))
            {
                return channelName;
            }

            throw new MicrosoftTeamsChannelNotFoundException(physicalPath);
        }

        /// <summary>
        /// Matches the location path against each wrapper's VirtualMainPath by plain string
        /// equality, so a difference in case or a trailing separator finds no tenant and throws.
        /// </summary>
        public SharePointPath GetSharePointPath(string locationPath)
        {
            var sharePointApp = TryGetSharePointAppWrapperWithUpdateByPath(p => p.VirtualMainPath == locationPath);
            if (sharePointApp == null)
            {
                throw new MicrosoftTeamsTenantNotFoundException(locationPath);
            }

            return sharePointApp.SharePointPath;
        }

        /// <summary>
        /// Searches the cached wrappers, then refreshes once through GetPaths and searches again,
        /// returning null if there is still no match. The second search sees wrappers added by the
        /// refresh because GetPaths stores them in the same dictionary.
        /// </summary>
        private MicrosoftTeamsAppWrapper TryGetSharePointAppWrapperWithUpdateByPath(Func<MicrosoftTeamsAppWrapper, bool> predicate)
        {
            MicrosoftTeamsAppWrapper sharePointApp = sharePointApps.Values.FirstOrDefault(predicate);
            if (sharePointApp != null)
            {
                return sharePointApp;
            }

            // No result for current SharePoint apps, try to update them and see if something new was detected.
            GetPaths();
            sharePointApp = sharePointApps.Values.FirstOrDefault(predicate);
            return sharePointApp;
        }

        /// <summary>The wrapper folder with the app's folder, as it stands in a channel's path.</summary>
        public static string ApplicationData => $@"_TeamsChannelAppData\{GetMSTeamsAppId()}";

        /// <summary>
        /// Compares only the last path segment with the wrapper folder name, case-insensitively.
        /// </summary>
        public static bool IsAppDataWrapperName(string name) => name.CaseInsensitiveEquals("_TeamsChannelAppData");
        /// <summary>
        /// Also requires a child directory named after the app id to exist on disk.
        /// </summary>
        public static bool IsAppDataWrapper(string path) => IsAppDataWrapperName(Path.GetFileName(path)) && Directory.Exists(Path.Combine(path, GetMSTeamsAppId()));

        public static bool IsAppDataFolderName(string name) => name.CaseInsensitiveEquals(GetMSTeamsAppId());
        /// <summary>
        /// Checks names only, with no disk access: the last segment must be the app id and the
        /// segment above it the wrapper folder name. Both hold for
        /// C:\Chan\_TeamsChannelAppData\&lt;id&gt;.
        /// </summary>
        public static bool IsAppDataFolder(string path)
        {
            string name = Path.GetFileName(path);
            return IsAppDataWrapperName(Path.GetFileName(Path.GetDirectoryName(path))) && IsAppDataFolderName(name);
        }

        /// <summary>
        /// Case-insensitive substring test on the backslash-separated marker, so a path written
        /// with forward slashes does not match.
        /// </summary>
        public static bool ContainsAppDataFolder(string path) => path.CaseInsensitiveContains($@"\_TeamsChannelAppData\{GetMSTeamsAppId()}");

        public static string GetAppDataFolderPath(string path)
        {
            // Uses IndexOf's default comparison rather than the case-insensitive test in
            // ContainsAppDataFolder. For C:\Chan\_TeamsChannelAppData\<id>\file the result is
            // C:\Chan; it is null when the marker is absent.
            int index = path.IndexOf($@"\_TeamsChannelAppData\{GetMSTeamsAppId()}");
            if (index == -1)
            {
                return null;
            }
            return path.Substring(0, index);
        }

        /// <summary>
        /// Only locations whose provider is exactly SharePointProviderLoader qualify, so Teams and
        /// any other subclass return false. A location is bound when another qualifying location
        /// has the identical path string.
        /// </summary>
        public static bool IsLocationBound(IDesktopLocation location, IEnumerable<IDesktopLocation> otherValidLocations)
        {
            if (location.Provider?.GetType() != typeof(SharePointProviderLoader))
            {
                return false;
            }

            return otherValidLocations.Where(p => p.Provider?.GetType() == typeof(SharePointProviderLoader)).Any(l => l.Path == location.Path);
        }

        public static bool AreLocationsBound(IDesktopLocation locationA, IDesktopLocation locationB)
        {
            // Both providers must be SharePoint loaders, and the XOR requires exactly one of them
            // to be the Teams loader, rejecting two Teams locations or two plain ones.
            if (!(locationA.Provider is SharePointProviderLoader loaderA)
                || !(locationB.Provider is SharePointProviderLoader loaderB)
                || !((loaderA.GetType() == typeof(MicrosoftTeamsProviderLoader)) ^ (loaderB.GetType() == typeof(MicrosoftTeamsProviderLoader))))
            {
                return false;
            }

            // Puts the Teams side in A and the other side in B, whichever order the arguments came
            // in.
            var correctLocationA = loaderA.GetType() == typeof(MicrosoftTeamsProviderLoader) ? locationA : locationB;
            var correctLocationB = loaderA.GetType() == typeof(SharePointProviderLoader) ? locationA : locationB;

            // A disabled Teams location is never treated as bound.
            if (!correctLocationA.Enabled)
            {
                return false;
            }

            var teamsLoader = (MicrosoftTeamsProviderLoader)correctLocationA.Provider;
            try
            {
                // Resolving the SharePoint path may trigger GetPaths. Any Teams lookup failure is
                // logged and treated as not bound.
                return Path.IsEqual(teamsLoader.GetSharePointPath(correctLocationA.Path).Value, correctLocationB.Path);
            }
            catch (MicrosoftTeamsException ex)
            {
                Fenvivia.Common.Logging.Log.ProviderDetection.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Enables the location whose path equals the Teams location's SharePoint path. Returns
        /// true only when such a location existed and was disabled. A non-Teams provider, no match,
        /// an already enabled match or a failed lookup all return false.
        /// </summary>
        public static bool TryEnableBoundLocationIfRequired(IDesktopLocation location, IEnumerable<IDesktopLocation> otherLocations)
        {
            if (location.Provider?.GetType() != typeof(MicrosoftTeamsProviderLoader))
            {
                return false;
            }

            try
            {
                var teamsLoader = (MicrosoftTeamsProviderLoader)location.Provider;
                var spPath = teamsLoader.GetSharePointPath(location.Path);
                var boundLocation = otherLocations.FirstOrDefault(l => l.Path == spPath.Value);
                if (boundLocation == null || boundLocation.Enabled)
                {
                    return false;
                }

                boundLocation.Enable();
                return true;
            }
            catch (MicrosoftTeamsException ex)
            {
                Fenvivia.Common.Logging.Log.UI.Error(ex);
                return false;
            }
        }

        /// <summary>
        /// Each of these six checks throws for every path, so encryption, decryption, filename
        /// encryption and permission management are all refused on Teams locations.
        /// </summary>
        public override void ThrowIfEncryptionIsNotPossible(string absoluteVirtualPath) => throw new EncryptionRestrictionViolationException(Rentevia.Assets.Strings.SecStrings.DESC_ActionNotPossibleMicrosoftTeams, null);
        public override void ThrowIfEncryptedCreationIsNotPossible(string absoluteVirtualPath) => throw new EncryptionRestrictionViolationException(Rentevia.Assets.Strings.SecStrings.DESC_ActionNotPossibleMicrosoftTeams, null);
        public override void ThrowIfDecryptionIsNotPossible(string absoluteVirtualPath) => throw new DecryptionRestrictionViolationException(Rentevia.Assets.Strings.SecStrings.DESC_ActionNotPossibleMicrosoftTeams, null);
        public override void ThrowIfFilenameEncryptionIsNotPossible(string absoluteVirtualPath) => throw new EncryptionRestrictionViolationException(Rentevia.Assets.Strings.SecStrings.DESC_ActionNotPossibleMicrosoftTeams, null);
        public override void ThrowIfFilenameDecryptionIsNotPossible(string absoluteVirtualPath) => throw new DecryptionRestrictionViolationException(Rentevia.Assets.Strings.SecStrings.DESC_ActionNotPossibleMicrosoftTeams, null);
        public override void ThrowIfManagePermissionsIsNotPossible(string absoluteVirtualPath) => throw new ManagePermissionsRestrictionViolationException(Rentevia.Assets.Strings.SecStrings.DESC_ActionNotPossibleMicrosoftTeams, null);
    }
}
