/*
 * Detects the streaming form of Google Drive and maps each per-account mount point to a
 * GoogleDriveVolume. Each volume answers on-demand state and writability questions for the paths
 * under it. GetPaths is the refresh point: it rebuilds the root whitelist from the account
 * database, the registry JSON and the per-account folders under Tokens, then brings _pathsCache in
 * line with it. GetDisplayName and TryGetVolumeForPath call GetPaths when their caches are empty.
 * All three take _lock, which works because C# locks are reentrant on the same thread. File events
 * and state queries go to the one volume whose path prefixes the given path.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Desktop.Exceptions;
using Rentevia.FileSystem;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Helpers;
using Fenvivia.Common.Serialization;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Rentevia.Desktop.Locations
{
    public class GoogleDriveFileStreamProviderLoader : GoogleDriveProviderLoader
    {
        /// <summary>
        /// Guards both caches below. It is a separate object from the base class's private lock, so
        /// base members synchronize on a different object.
        /// </summary>
        private readonly object _lock = new object();

        /// <summary>
        /// Holds the live volumes. Every entry is disposed just before it is removed, so this list
        /// owns them.
        /// </summary>
        private readonly List<GoogleDriveVolume> _pathsCache = new List<GoogleDriveVolume>();

        /// <summary>
        /// Holds the whitelist from the last GetPaths call. It stays empty until a GetPaths call
        /// gets past its early return, so callers that see it empty trigger the refresh again.
        /// </summary>
        private GoogleDriveRoot[] _rootsWhiteListCache = Array.Empty<GoogleDriveRoot>();

        #region AbstractProviderLoader

        public GoogleDriveFileStreamProviderLoader()
        {
        }

        /// <summary>
        /// Per-account folders sit directly under this directory. GetPaths returns null when it is
        /// absent, and an account is only whitelisted if its subfolder here exists.
        /// </summary>
        private static readonly string Tokens = Path.Combine(LocalApplicationDataPath, SecStrings.Key.ProGoogle, SecStrings.Key.ProGoogleDrive);

        public override AbstractProviderLoader.Identifier Ids => ProviderIds.GoogleDriveFileStream;

        public override bool SyncStatusEnabled => false;

        public override bool RemoveWhenNotExistingOrNoLongerDetected => false;

        /// <summary>
        /// Finds a symlink inside a hard-linked shortcut entry of the install folder. It then
        /// builds a NUL-terminated string: a backslash, the symlink path, a backslash and the
        /// default desktop.ini content, so a symlink path P yields \P\ + content + \0. It returns
        /// null when the folder, shortcut or symlink is missing, or when enumeration throws (the
        /// exception is logged).
        /// </summary>
        protected override string GetVirtualDesktopIniContentString()
        {
            try
            {
                // Program Files
                var googleDriveFilesDirectoryPath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.ProgramFiles), SecStrings.Key.ProGoogle, SecStrings.Key.ProGoogleDriveFiles);
                if (!Directory.Exists(googleDriveFilesDirectoryPath))
                {
                    return null;
                }

                var shortcut = Directory.GetFileSystemEntryInfos(googleDriveFilesDirectoryPath).Where(info => IOUtils.IsHardLink(info) && info.FileName.EndsWith(SecStrings.Key.ProGoogleDriveShortcut));

                string driveLetter = null;
                // Stops at the first shortcut entry that contains a symlink; later entries are not
                // examined.
                foreach (var entryInfo in shortcut)
                {
                    driveLetter = Directory.GetFileSystemEntryInfos(entryInfo.FullPath).FirstOrDefault(info => IOUtils.IsSymLink(info))?.FullPath;
                    if (driveLetter != null)
                    {
                        break;
                    }
                }
                return driveLetter == null ? null : '\\' + driveLetter + '\\' + Rentevia.FileSystem.Filter.VirtualFileSystemFilter.DefaultVirtualDesktopIniContent + '\0';
            }
            catch (Exception e)
            {
                Log.FileSystem.Error(SecStrings.Key.FileStreamDrivePathFromVirtaulDesktopIniProblem, e);
                return null;
            }
        }

        /// <summary>
        /// Unlike the base class, always checks the same process name, regardless of which config
        /// database was found.
        /// </summary>
        public override bool IsSyncAppRunning()
        {
            return Process.GetProcessesByName(SecStrings.Key.ProGoogleDriveProgramName).Length > 0;
        }

        public override bool MobileLocationLinkSupported => true;

        public override bool ShareSecurePublicLinkSupported => true;

        public override bool SupportsMultipleLocations => true;

        #endregion

        #region GoogleDriveProviderLoader

        public override bool GetOnDemandFilesSupported(string path) => true;

        /// <summary>
        /// Returns plain Name when exactly one root is whitelisted. Otherwise it appends the
        /// account name of the volume that owns path, and falls back to Name when no single volume
        /// matches or that volume has no account name.
        /// </summary>
        public override string GetDisplayName(string path)
        {
            lock (_lock)
            {
                // If GetPaths returns early, the cache stays empty and the length check below
                // falls through to the per-volume lookup.
                if (!_rootsWhiteListCache.Any())
                {
                    GetPaths();
                }

                if (_rootsWhiteListCache.Length == 1)
                {
                    return Name;
                }

                return TryGetVolumeForPath(path, out var volume) && volume.AccountName != null
                    ? $"{Name} - {volume.AccountName}{SecStrings.Key.AccountNameSuffix}"
                    : Name;
            }
        }

        /// <summary>
        /// Returns null without touching either cache when the token directory is missing or the
        /// app is not running, so earlier volumes are kept.
        /// </summary>
        public override List<string> GetPaths()
        {
            lock (_lock)
            {
                if (!Directory.Exists(Tokens) ||
                    !IsSyncAppRunning())
                {
                    return null;
                }

                // The whitelist must be refreshed first because the stale-entry predicate below
                // compares against it.
                _rootsWhiteListCache = GetRootsWhiteList();

                // remove entries that are no longer whitelisted
                foreach (var entry in _pathsCache.Where(TryGetCloudRootFromRootsWhiteListByMountedPath).ToArray())
                {
                    // ToArray above snapshots the matches, so removing from _pathsCache here does
                    // not break the enumeration.
                    entry.Dispose();
                    _pathsCache.Remove(entry);
                }

                foreach (var root in _rootsWhiteListCache)
                {
                    // Adds a volume only when its mount point exists on disk and no cached volume
                    // already has that path, so repeated calls do not duplicate volumes.
                    if (Directory.Exists(root.MountPoint) &&
                        _pathsCache.All(v => !Path.IsEqual(v.VirtualDirectoryPath, root.MountPoint)))
                    {
                        _pathsCache.Add(new GoogleDriveVolume(root.AccountId, root.MountPoint));
                    }
                }

                // Unverified volumes are collected first and removed afterwards, because removing
                // inside the foreach over _pathsCache would throw.
                var entriesWithErrorAcknowledgedForCurrentMountpath = new List<GoogleDriveVolume>();
                foreach (var entry in _pathsCache)
                {
                    if (!entry.HasBeenVerified())
                    {
                        Log.ProviderDetection.Warn(SecStrings.Key.ErrorAcknowledgementOutdated, null);
                        entriesWithErrorAcknowledgedForCurrentMountpath.Add(entry);
                    }
                }

                foreach (var entry in entriesWithErrorAcknowledgedForCurrentMountpath)
                {
                    entry.Dispose();
                    _pathsCache.Remove(entry);
                }

                // Returns a new list, so callers that change it do not affect the cache.
                return _pathsCache.Select(v => v.VirtualDirectoryPath).ToList();
            }
        }

        /// <summary>
        /// Walks the device roots from the registry JSON. When the config database exists, only
        /// account IDs found in its account table are kept. Every kept account must also have a
        /// folder under Tokens.
        /// </summary>
        private static GoogleDriveRoot[] GetRootsWhiteList()
        {
            var rootsWhiteList = new List<GoogleDriveRoot>();

            string[] googleDriveAccountIds = Array.Empty<string>();
            if (File.Exists(ConfigPath))
            {
                // The query rows are mapped to account IDs through Root.AccountId; the helper is
                // asked to open the database or work on a copy.
                var knownGoogleDriveAccountIds = SQLiteQueryHelper.Get(ConfigPath, (databasePath, conn) => conn.Query<Root>($"SELECT {SecStrings.Key.UserId} FROM {SecStrings.Key.AccountTable}"), Log.ProviderDetection, SQLiteQueryHelper.OpenMode.OpenOrCopy);

                googleDriveAccountIds = knownGoogleDriveAccountIds.Select(id => id.AccountId).ToArray();
            }

            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(SecStrings.Key.ProGoogleRegistry))
            {
                var desktopAppDataJson = key?.GetValue(SecStrings.Key.ProGoogleRegistryDataKey) as string;
                // Device roots are read as a JSON list of objects, each with an account ID and an
                // optional value object that may carry a user mount point.
                var deviceRootsJsonArray = JsonParser.Instance.ReadDictionary(desktopAppDataJson)[SecStrings.Key.ProGoogleRegistryJsonDeviceRoots] as List<object>;

                foreach (dynamic deviceRootsJson in deviceRootsJsonArray)
                {
                    var googleDriveAccountId = deviceRootsJson[SecStrings.Key.ProGoogleRegistryJsonAccountId] as string;

                    // Accounts not listed in the config database are skipped here.
                    if (File.Exists(ConfigPath) && !googleDriveAccountIds.Contains(googleDriveAccountId))
                    {
                        continue;
                    }

                    // The account folder is Tokens\accountId. A missing folder is logged and only
                    // that account is skipped, not the whole list.
                    var googleDriveAccountDriveFilesPath = Path.Combine(Tokens, googleDriveAccountId);
                    if (!Directory.Exists(googleDriveAccountDriveFilesPath))
                    {
                        Log.ProviderDetection.Warn(SecStrings.Key.ErrorRootDirectoryMissing, googleDriveAccountDriveFilesPath);
                        continue;
                    }

                    string mountPoint = null;
                    var deviceRootsJsonValueNameValuePair = deviceRootsJson[SecStrings.Key.ProGoogleRegistryJsonValue] as Dictionary<string, object>;
                    if (deviceRootsJsonValueNameValuePair != null &&
                        deviceRootsJsonValueNameValuePair.TryGetValue(SecStrings.Key.ProGoogleRegistryJsonUserMountpoint, out object deviceRootsJsonDriveMountPoint))
                    {
                        // A mount point value such as G becomes the root path G:\; without that
                        // value the fixed parent-folder path is used.
                        mountPoint = $@"{deviceRootsJsonDriveMountPoint}:\";
                    }
                     else
                    {
                        mountPoint = SecStrings.Key.ProGoogleDriveParentFolderPath;
                    }

                    rootsWhiteList.Add(new GoogleDriveRoot(googleDriveAccountId, googleDriveAccountDriveFilesPath, mountPoint));
                }

                return rootsWhiteList.ToArray();
            }
        }

        public override bool TryGetWritableRoot(string path, out string writableRoot)
        {
            // Set up front so it is defined when no single volume matches.
            writableRoot = null;
            return TryGetVolumeForPath(path, out var volume) && volume.TryGetWritableRootDirPath(path, out writableRoot);
        }

        public override void OnFileCreated(string path)
        {
            // Acts only when exactly one volume owns the path; otherwise the event is ignored.
            if (TryGetVolumeForPath(path, out var volume))
            {
                volume.CreateFolderInDoNotExist(path);
            }
        }

        public override void OnFileOpened(string path)
        {
            if (TryGetVolumeForPath(path, out var volume))
            {
                volume.MarkPathHydratedAndCheckIfGotPinned(path);
            }
        }

        #endregion 

        #region ProviderLoader

        /// <summary>
        /// Returns Invalid for paths outside every volume, paths matched by several volumes, and
        /// any exception; exceptions are logged together with the path.
        /// </summary>
        public override IO.OnDemandState GetOnDemandStateOfDirectory(string path)
        {
            try
            {
                if (TryGetVolumeForPath(path, out var volume))
                {
                    return volume.GetOnDemandStateOfDirectory(path);
                }
                else
                {
                    return IO.OnDemandState.Invalid;
                }
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Error(SecStrings.Key.OnDemandStateReadFailed, (path, ex));
                return IO.OnDemandState.Invalid;
            }
        }

        public override IO.OnDemandState GetOnDemandStateOfFile(string path, FileSystemEntryInfo info)
        {
            try
            {
                // Ignorable entries and Docs files are reported as OnlineCached without a volume
                // lookup.
                if (IOUtils.IsIgnorable(info) ||
                    FileSystemUtils.IsGoogleDocsFile(info.FileName))
                {
                    return IO.OnDemandState.OnlineCached;
                }

                if (TryGetVolumeForPath(path, out var volume))
                {
                    return volume.GetOnDemandStateOfFile(path);
                }
                else
                {
                    return IO.OnDemandState.Invalid;
                }
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Error(SecStrings.Key.OnDemandStateOfFileReadFailed, (path, ex));
                return IO.OnDemandState.Invalid;
            }
        }

        /// <summary>
        /// Uses a case-insensitive string prefix test, not a path-segment test, and needs exactly
        /// one match. With volumes at A:\X and A:\X\Y, the path A:\X\Y\f matches both and gives
        /// false. The path A:\X2\f also matches A:\X.
        /// </summary>
        private bool TryGetVolumeForPath(string path, out GoogleDriveVolume volume)
        {
            lock (_lock)
            {
                // Fills the cache on first use; the nested lock in GetPaths is reentrant.
                if (!_pathsCache.Any())
                {
                    GetPaths();
                }

                var volumes = _pathsCache.Where(v => path != null && v.VirtualDirectoryPath != null && path.StartsWith(v.VirtualDirectoryPath, StringComparison.OrdinalIgnoreCase)).ToArray();
                if (volumes.Length == 1)
                {
                    volume = volumes.First();
                    return true;
                }

                volume = null;
                return false;
            }
        }

        /// <summary>
        /// Rejects creation when the new item's parent sits directly under the configured drive
        /// letter, or when the parent folder's name is a shared-drive name. For D\a\file the parent
        /// is D\a, and its directory D is compared to the setting.
        /// </summary>
        public override void ThrowIfCreationIsNotPossible(string absoluteVirtualPath)
        {
            var parentVirtualPath = Path.GetDirectoryName(absoluteVirtualPath);

            if (Path.IsEqual(Path.GetDirectoryName(parentVirtualPath), DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter))
            {
                throw new CreationRestrictionViolationException();
            }

            if (GoogleDriveHelper.IsSharedDriveName(Path.GetFileName(parentVirtualPath)))
            {
                throw new CreationRestrictionViolationException();
            }
        }

        /// <summary>
        /// True when no whitelisted root has a mount point equal to the volume's path; GetPaths
        /// uses it to pick stale volumes.
        /// </summary>
        private bool TryGetCloudRootFromRootsWhiteListByMountedPath(GoogleDriveVolume a)
            => !_rootsWhiteListCache.Any(r => Path.IsEqual(r.MountPoint, a.VirtualDirectoryPath));

        #endregion
    }
}
