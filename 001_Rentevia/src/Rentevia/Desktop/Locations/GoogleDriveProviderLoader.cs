/*
 * Base loader for Google Drive locations. It reads mount points from one of two SQLite config
 * files under local app data, trying the newer file first. GetPaths records which file succeeded
 * in _isProvideRunning, which IsSyncAppRunning uses to pick between the new and old process names,
 * and caches the paths for GetDisplayName. ReadPathFromDatabaseConnection supplies the query for
 * each file and keeps only paths that exist as directories. The class also blocks encryption of
 * Docs link files and recognises cloud-root folder names by regex.
 */
using Fenvivia.Common;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Desktop.Exceptions;
using Rentevia.FileSystem;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations
{
    public class GoogleDriveProviderLoader : ProviderLoader.AbstractSQLiteProviderLoader
    {
        /// <summary>
        /// False after the newer config was read and true after the older one; it stays false until
        /// GetPaths succeeds.
        /// </summary>
        private bool _isProvideRunning;

        private readonly object _lock = new object();

        /// <summary>
        /// Paths from the last successful GetPaths; left unchanged when both databases yield
        /// nothing.
        /// </summary>
        private string[] _rootsWhiteListCache = Array.Empty<string>();

        #region AbstractProviderLoader

        public GoogleDriveProviderLoader()
        {
        }

        protected static readonly string ConfigPath = Path.Combine(LocalApplicationDataPath, SecStrings.Key.ProGoogle, SecStrings.Key.ProGoogleDrive, SecStrings.Value.ProGoogleDriveSyncConfig);

        /// <summary>
        /// Older config location, tried only when ConfigPath yields no paths.
        /// </summary>
        private static readonly string SyncConfigRegistryEntryPath = Path.Combine(LocalApplicationDataPath, SecStrings.Key.ProGoogle, SecStrings.Key.ProGoogleDrive, SecStrings.Key.ProGoogleDrive, SecStrings.Value.ProGoogleDriveSyncConfigOld);

        public override AbstractProviderLoader.Identifier Ids => ProviderIds.GoogleDrive;

        public override AbstractProviderLoader.Priority ActivationPriority => Priority.VeryHigh;

        public override AuthenticatorType StorageType => AuthenticatorType.GoogleDrive;

        public override bool SyncStatusEnabled => true;

        public override bool SupportsMultipleLocations => true;

        public override bool IsSyncAppRunning()
        {
            if (_isProvideRunning == false)
            {
                return Process.GetProcessesByName(SecStrings.Key.ProGoogleDriveProgramName).Length > 0;
            }

            return Process.GetProcessesByName(SecStrings.Key.ProGoogleDriveOldProgramName).Length > 0;
        }

        public override bool MobileLocationLinkSupported => true;

        public override bool ShareSecurePublicLinkSupported => true;

        public override string GetDisplayName(string path)
        {
            lock (_lock)
            {
                // Refreshes when the cache is empty; the lock is reentrant, so the nested GetPaths
                // call does not deadlock.
                if (!_rootsWhiteListCache.Any())
                {
                    GetPaths();
                }

                return GetLocationsDisplayName(path, _rootsWhiteListCache, Name);
            }
        }

        /// <summary>
        /// With exactly one path, returns the last segment of path if it looks like a cloud root
        /// folder name, otherwise defaultName. With several paths, asks a helper for a name that is
        /// unique against the other paths, leaving out path itself.
        /// </summary>
        private static string GetLocationsDisplayName(string path, string[] paths, string defaultName)
        {
            var HasParentFilter = Path.HasParent(path) ? Path.GetFileName(path) : path;
            if (paths != null && paths.Length == 1)
            {
                return IsCloudRootFolder(HasParentFilter) ? HasParentFilter : defaultName;
            }

            return LocationUtils.GetCollisionFreeFolderName(path, paths?.Except(new[] { path })?.ToArray());
        }
        

        public override List<string> GetPaths()
        {
            lock (_lock)
            {
                // The newer database wins; the older one is only consulted when the newer one
                // yields nothing.
                if (TryGetPathFromDatabase(ConfigPath, out List<string> paths))
                {
                    _isProvideRunning = false;
                    _rootsWhiteListCache = paths.ToArray();
                    return paths;
                }

                if (TryGetPathFromDatabase(SyncConfigRegistryEntryPath, out paths))
                {
                    _isProvideRunning = true;
                    _rootsWhiteListCache = paths.ToArray();
                    return paths;
                }
                return null;
            }
        }

        /// <summary>
        /// Picks the query by which file it was given: every row of the mount-point table for
        /// ConfigPath, otherwise a single value row.
        /// </summary>
        protected override List<string> ReadPathFromDatabaseConnection(string databasePath, SQLite.SQLiteConnection conn)
        {
            var result = new List<string>();
            if (Path.IsEqual(databasePath, ConfigPath))
            {
                result.AddRange(conn.Query<Root>($"SELECT {SecStrings.Key.MountPoint} FROM {SecStrings.Key.MountPointsTable}").Select(mp => mp.Path));
            }
            else
            {
                result.Add(conn.ExecuteScalar<string>($"SELECT {SecStrings.Key.Value} FROM {SecStrings.Key.Item} LIMIT 1"));
            }
            

            // to avoid UNC extended length prefix at the start
            var paths = result.Select(Path.WithoutUncExtendedLengthPrefix).Where(Directory.Exists).ToList();
            // Returns null instead of an empty list when no path is left after the existence
            // filter.
            return paths.Any() ? paths : null;
        }

        public override void ThrowIfEncryptedCreationIsNotPossible(string absoluteVirtualPath)
        {
            ThrowIfEncryptionIsNotPossible(absoluteVirtualPath);
        }

        public override void ThrowIfEncryptionIsNotPossible(string absoluteVirtualPath)
        {
            // Docs files are rejected with a message that includes the file extension.
            if (FileSystemUtils.IsGoogleDocsFile(absoluteVirtualPath))
            {
                throw new EncryptionRestrictionViolationException(string.Format(SecStrings.MSG_FilesXExistOnlyAsLinkCannotSaveEncryptInBc, Path.GetExtension(absoluteVirtualPath)), null);
            }
        }

        #endregion

        /// <summary>
        /// Runs a two-step check. First, the configured pattern must capture a group that the
        /// helper accepts as a My Drive name; a mismatch is logged. Then the whole name must match
        /// any prefix, a literal " - ", the captured text and the configured suffix.
        /// </summary>
        private static bool IsCloudRootFolder(string file)
        {
            var mydrive = new Regex(SecStrings.Key.ProGoogleDriveMyDrive).Match(file);
            if (!mydrive.Success)
                return false;

            var driveLetter = mydrive.Groups[1].Value;
            if (!GoogleDriveHelper.IsMyDriveName(driveLetter))
            {
                Log.ProviderDetection.Error(SecStrings.Key.ProGoogleDriveNameNomatch + file, null);
                return false;
            }

            // Regex.Escape makes the captured text match literally even if it contains regex
            // metacharacters.
            var driveLetter2 = new Regex(@"(.*) - " + Regex.Escape(driveLetter) + SecStrings.Key.ProGoogleDriveCloudRootSuffix).Match(file);
            return driveLetter2.Success;
        }
    }
}
