/*
 * Runs one virtual drive on a callback file system and the file and folder operations on it. Mount
 * checks the configured drive letter and sets up a reused SecCallbackFileSystem. It then creates
 * storage and mounts media under a static lock on a worker task with a five-minute limit, adds
 * mounting points and starts a long-running task that remounts after each ejection. Unmount
 * removes the mounting points, unmounts media, deletes storage and cancels that task. MountState
 * goes Unmounted, Mounting, Mounted, Unmounting, Unmounted, and the OnMount and OnUnmount
 * callbacks raise OnVolumeChanged only when the previous state matches. Most file operations strip
 * a drive letter, map the virtual path to a physical one through SecCbfs.GetPath, call the
 * encryption service, then purge cache entries and notify the file system of the change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Alphaleonis.Win32.Filesystem;
using Alphaleonis.Win32.Security;
using Rentevia.Core;
using Rentevia.Core.IO;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF;
using callback.CBFSConnect;
using Fenvivia.Common;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;

using File = Alphaleonis.Win32.Filesystem.File;
using Path = Fenvivia.Common.IO.Path;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileShare = Fenvivia.Common.IO.FileShare;
using FileSystemRights = Fenvivia.Common.IO.FileSystemRights;

namespace Rentevia.FileSystem
{
    public class Volume
    {
        /// <summary>
        /// Services and settings are taken from app-wide holders when the instance is created, not
        /// passed in.
        /// </summary>
        private readonly IEncryptionService encryptionService = BCApp.ServicesHolder.EncryptionService;
        private readonly IUserManagementService usermanagementService = BCApp.ServicesHolder.UserManagementService;
        private readonly SecEncryptionService secEncryptionService = BCApp.ServicesHolder.SecEncryptionService;
        private readonly IVolumeSettings settings = DefaultRenteviaSettings.Instance.VolumeSettings;

        private readonly IFileSystemDelegate @delegate;
        /// <summary>
        /// Created after each successful storage setup in Mount and cancelled by Unmount and by
        /// Mount's failure path to stop InternalEjectHandler; it is null before the first such
        /// setup, hence the null-conditional Cancel calls.
        /// </summary>
        private CancellationTokenSource cts;
        /// <summary>
        /// mountFlags and mountPoint are computed once in Mount and reused by
        /// OpenStorageAndAddMountingPoint, including when the eject handler remounts.
        /// </summary>
        private Utils.Cbfs.MountFlags mountFlags;
        private string mountPoint;
        /// <summary>
        /// Set by OnEjected and waited on and reset by InternalEjectHandler; being manual-reset, it
        /// stays signalled until the handler consumes it.
        /// </summary>
        private readonly ManualResetEvent ejectedMre = new ManualResetEvent(false);

        /// <summary>
        /// Created on the first Mount and kept for later mounts, so its event handlers are attached
        /// only once.
        /// </summary>
        public SecCallbackFileSystem SecCbfs;
        public int Version = 1;

        /// <summary>
        /// Static, so MountStorageSynchronized calls are serialized across every Volume instance,
        /// not just within one.
        /// </summary>
        private static readonly object @lock = new object();
        private MountState mountState = MountState.Unmounted;

        public MountState MountState
        {
            get => this.mountState;
            set => this.mountState = value;
        }

        /// <summary>
        /// Pushes the current key size and block size to the encryption service, and
        /// OnSettingsPropertyChanged repeats this whenever either setting changes.
        /// </summary>
        public Volume(IFileSystemDelegate @delegate)
        {
            this.@delegate = @delegate;

            this.encryptionService.SetDefaultHeaderValues(this.settings.EncryptionAlgorithm.KeySize, this.settings.BlockSize);

            this.settings.PropertyChanged += this.OnSettingsPropertyChanged;
        }

        public event EventHandler<VolumeChangedEventArgs> OnVolumeChanged;

        /// <summary>
        /// Any failure is logged and cleaned up, then rethrown unchanged to the caller.
        /// </summary>
        public void Mount()
        {
            try
            {
                Log.Volume.Info("Mounting CBFS");

                this.MountState = MountState.Mounting;
                this.OnVolumeChanged?.Invoke(this, new VolumeChangedEventArgs(this.MountState));

                SingleYieldHandler.ConsumeFirstYield();

                // Only the first element of the DriveLetter setting is used as the drive letter.
                var driveLetter = this.settings.DriveLetter.First();

                // An occupied letter fails the mount: AllVolumeDriveLettersInUseException when no
                // other letter is free, otherwise VolumeDriveLetterInUseException.
                if (FileSystemUtils.IsDriveLetterInUse(driveLetter))
                {
                    if (FileSystemUtils.GetNextAvailableDriveLetter(driveLetter) == null)
                    {
                        throw new AllVolumeDriveLettersInUseException();
                    }

                    throw new VolumeDriveLetterInUseException();
                }

                var type = this.GetCombinedDriveType(this.settings.MountAsFixedEnabled);

                if (this.SecCbfs == null)
                {
                    this.SecCbfs = new SecCallbackFileSystem(this, this.@delegate);
                    this.SecCbfs.Initialize("YOUR_CBFS_PRODUCT_ID");

                    this.SecCbfs.OnMount += this.OnMount;
                    this.SecCbfs.OnUnmount += this.OnUnmount;
                    this.SecCbfs.OnEjected += this.OnEjected;
                }

                this.SecCbfs.FileSystemName = "Rentevia";

                // set the basic configuration
                this.SecCbfs.Config("RedirectRenames = no");
                // The boolean setting is interpolated, so the option text carries True or False.
                this.SecCbfs.Config($"CreateSearchShortcut = {this.settings.EnableWindowsSearch}");
                this.SecCbfs.Config("RedirectVolumeInformationRequest=1");

                // set named stream support
                var isSupported = Configuration.AlternateDataStreamSupport && DesktopLocationManager.Instance.SupportsNamedStreams;
                this.SecCbfs.SetNamedStreamSupport(isSupported);
                Log.Volume.Info("Set NamedStreamSupport to: " + isSupported);

                this.SecCbfs.FireAllOpenCloseEvents = true;
                this.SecCbfs.UseCaseSensitiveFileNames = true;
                this.SecCbfs.SerializeEvents = true;
                this.SecCbfs.SerializeAccess = true;
                this.SecCbfs.UseReparsePoints = false;
                this.SecCbfs.UseWindowsSecurity = false;

                this.SecCbfs.FileCacheEnabled = false;
                this.SecCbfs.MetadataCacheEnabled = false;
                this.SecCbfs.NonExistentFilesCacheEnabled = false;

                var mountForAllUsersEnabled = this.settings.MountForAllUsersEnabled;
                var mountInMountManagerEnabled = this.settings.MountInMountManagerEnabled;
                // Only the combination of all-users and mount-manager selects StorageType 3 with
                // the shared storage GUID and characteristics 0; every other combination uses type
                // 0 with characteristics 16. OpenStorageAndAddMountingPoint and
                // UnmountSynchronized branch on these values later.
                if (mountForAllUsersEnabled && mountInMountManagerEnabled)
                {
                    this.SecCbfs.StorageType = 3;
                    this.SecCbfs.StorageGUID = CbfsConstants.StorageGuidFolderSharedStorage;
                    this.SecCbfs.StorageCharacteristics = 0;
                }
                else
                {
                    this.SecCbfs.StorageType = 0;
                    this.SecCbfs.StorageCharacteristics = 16;
                }

                Log.Volume.Info($"Mount settings: combinedDriveType={type}, mountForAllUsersEnabled={mountForAllUsersEnabled}, mountInMountManagerEnabled={mountInMountManagerEnabled}");

                this.mountFlags = Utils.Cbfs.CalcValidMountPointFlags(type, mountForAllUsersEnabled, mountInMountManagerEnabled);
                this.mountPoint = Utils.Cbfs.GetMountPoint(driveLetter, this.mountFlags, this.settings.Label);

                // The SID is required when the flags include network or lack local, and only when
                // not mounting for all users.
                if ((this.mountFlags.HasFlag(Utils.Cbfs.MountFlags.STGMP_NETWORK) || !this.mountFlags.HasFlag(Utils.Cbfs.MountFlags.STGMP_LOCAL)) && !mountForAllUsersEnabled)
                {
                    // we want a security attribute only in special cases.
                    this.SecCbfs.RequiredUserSecurityIdentifier = Utils.AuthIdHelper.GetCurrentUserSecurityIdentifier();
                }
                else
                {
                    // Cleared explicitly because SecCbfs is reused, so a SID from an earlier mount
                    // would otherwise stay in effect.
                    this.SecCbfs.RequiredUserSecurityIdentifier = null;
                }

                // Blocks for up to five minutes while storage is created and media mounted.
                this.OpenStorageAndAddMountingPoint();

                // The token source and eject handler are created only after storage and mounting
                // points are in place, so a failed mount starts no handler.
                this.cts = new CancellationTokenSource();

                // LongRunning gives the handler its own thread, since it blocks in a WaitAny loop
                // for the life of the mount.
                Task.Factory.StartNew(() => this.InternalEjectHandler(this.cts.Token), TaskCreationOptions.LongRunning);

                Log.Volume.Info("CBFS successfully mounted");

                RegistryUtils.SetDefaultDriveIcon(driveLetter, EnvironmentUtils.GetDriveIconPath());

                Log.Volume.Info("Completed setting the DriveDefaultIcon");
            }
            catch (Exception ex)
            {
                Log.Volume.Error("CBFS could not be mounted", ex);

                try
                {
                    var cbfsException = ex as CBFSConnectCbfsException;
                    if (cbfsException?.Code == 588)  // outside of our control. Something went wrong when creating the mount points.
                    {
                        throw new VolumeMountFailedException();
                    }

                    // Cleanup runs while the state is still Mounting, meaning OnMount never fired,
                    // or for code 5 in any state; Unmount returns at once if the state is already
                    // Unmounting or Unmounted.
                    if (this.MountState == MountState.Mounting || cbfsException?.Code == 5) // 5 => access denied
                    {
                        Log.Volume.Info("Going to unmount and try it again..");
                        this.Unmount();
                    }
                }
                catch (Exception unmountException)
                {
                    Log.Volume.Error("Error unmounting", unmountException);
                }

                this.cts?.Cancel();

                RegistryUtils.UnsetDefaultDriveIcon(EnvironmentUtils.GetDriveIconPath());

                // A bare throw rethrows the original exception with its stack trace, after the
                // eject handler is cancelled and the drive icon removed.
                throw;
            }
        }

        /// <summary>
        /// Used by Mount and by the eject handler's recovery. Order matters: storage and media
        /// first, then a check that storage exists, then the current user's mounting point, then an
        /// optional one for an elevated user.
        /// </summary>
        void OpenStorageAndAddMountingPoint()
        {
            try
            {
                // The work runs on a pool thread so the wait can be bounded. On timeout this
                // method throws while that task may still be running.
                var task = Task.Run(this.MountStorageSynchronized);

                if (!task.Wait(TimeSpan.FromMinutes(5)))
                {
                    Log.Volume.Warn("Mounting timeout is elapsed.");

                    throw new VolumeMountTimedOutExcpetion(); // throw as exception equivalent to other handlers. otherwise the memory stream will not be disposed.
                }
            }
            catch (AggregateException x)
            {
                // Task.Wait wraps failures in AggregateException; a CBFSMountMediaException among
                // its inner exceptions becomes VolumeMountFailedRestartSuggestedException.
                foreach (var ex in x.InnerExceptions)
                {
                    if (ex is CBFSMountMediaException)
                    {
                        // STATUS_REPARSE_POINT_NOT_RESOLVED
                        throw new VolumeMountFailedRestartSuggestedException();
                    }
                }
            }

            // verify we can actually access it after it was mounted
            if (!this.SecCbfs.StoragePresent)
            {
                Log.Volume.Warn("SecCbfs was mounted but StoragePresent is false.");

                // StorageType 3 is set by Mount only for all-users with the mount manager, and
                // that case gets its own exception type.
                if (this.SecCbfs.StorageType == 3)
                {
                    throw new VolumeMountAsPnpFailedException();
                }

                throw new VolumeMountFailedException();
            }

            try
            {
                Log.Volume.Info($"Adding mounting point for current user: path={this.mountPoint}, flags={this.mountFlags}");
                // A failure here is wrapped in VolumeMountFailedForCurrentUserException with the
                // original as its inner exception.
                this.SecCbfs.AddMountingPoint(this.mountPoint, (int)this.mountFlags, 0);
            }
            catch (Exception e)
            {
                Log.Volume.Error(e);

                throw new VolumeMountFailedForCurrentUserException(e);
            }

            // don't add mount point for elevated user if we're using the MountManager. Never the less we might want to notify any service for the broadcast.
            if (!this.settings.MountForAllUsersEnabled && !this.mountFlags.HasFlag(Utils.Cbfs.MountFlags.STGMP_MOUNT_MANAGER) && Utils.AuthIdHelper.HasElevatedUser())
            {
                // A failure for the elevated user is only logged, so the mount still succeeds for
                // the current user.
                try
                {
                    var elevatedAuthId = Utils.AuthIdHelper.GetElevatedUserAuthenticationId();
                    Log.Volume.Info($"Adding mounting point for elevated user: path={this.mountPoint}, flags={this.mountFlags}, authId={elevatedAuthId}");

                    this.SecCbfs.AddMountingPoint(this.mountPoint, (int)this.mountFlags, elevatedAuthId);
                }
                catch (Exception e)
                {
                    Log.Volume.Error(e); // do not step out
                }
            }
        }

        /// <summary>
        /// The state changes to Unmounting before the event fires, so listeners see it; the
        /// OnUnmount callback later sets Unmounted and notifies the delegate only because the state
        /// was Unmounting.
        /// </summary>
        public void Unmount()
        {
            if (this.MountState == MountState.Unmounting || this.MountState == MountState.Unmounted)
            {
                return; // we might be called twice. fail early on second call
            }

            Log.Volume.Info($"Unmounting CBFS from drive {this.settings.DriveLetter}");

            this.MountState = MountState.Unmounting;

            this.OnVolumeChanged?.Invoke(this, new VolumeChangedEventArgs(this.MountState));

            SingleYieldHandler.AddSingleYieldFromThreadPool();
            this.UnmountSynchronized();

            RegistryUtils.UnsetDefaultDriveIcon(EnvironmentUtils.GetDriveIconPath());

            this.cts?.Cancel();
        }

        /// <summary>
        /// Mounting points and media are handled only while SecCbfs is active, but storage is
        /// deleted whenever it is present. Errors from RemoveMountingPoint or DeleteStorage
        /// propagate, while errors from UnmountMedia are only logged.
        /// </summary>
        void UnmountSynchronized()
        {
            if (this.SecCbfs.Active)
            {
                // Removing from the last index down keeps the remaining indices valid; with two
                // points, index 1 goes first, then index 0.
                for (var k = this.SecCbfs.MountingPoints.Count - 1; k >= 0; k--)
                {
                    var mountingPoint = this.SecCbfs.MountingPoints[k];

                    Log.Volume.Info($"Removing mounting point: name={mountingPoint.Name}, flags={(Utils.Cbfs.MountFlags) mountingPoint.Flags}, authId={mountingPoint.AuthenticationId}");

                    this.SecCbfs.RemoveMountingPoint(k, null, 0, 0);
                }

                try
                {
                    // let's always unmount it
                    if (this.SecCbfs.StorageType != 3 || this.SecCbfs.StorageCharacteristics == 16)
                    {
                        Log.Volume.Info("Unmounting media");
                        this.SecCbfs.UnmountMedia(true);
                    }
                }
                catch (Exception e)
                {
                    Log.Volume.Warn("Error unmounting media", e);
                }
            }

            if (this.SecCbfs.StoragePresent)
            {
                Log.Volume.Info("Deleting storage");
                this.SecCbfs.DeleteStorage(true);
            }
        }

        private CombinedDriveType GetCombinedDriveType(bool mountAsFixedEnabled)
        {
            // The fixed-drive setting overrides the storage type reported by the location manager.
            if (mountAsFixedEnabled)
            {
                return CombinedDriveType.Fixed;
            }

            return DesktopLocationManager.Instance.StorageType;
        }

        /// <summary>
        /// Runs on a pool thread from OpenStorageAndAddMountingPoint. Storage creation errors
        /// become CBFSCreateStorageException. Media errors delete any created storage, so the next
        /// attempt starts from nothing, and then become CBFSMountMediaException.
        /// </summary>
        void MountStorageSynchronized()
        {
            lock (Volume.@lock)
            {
                Log.Volume.Info("Creating storage");

                // creating the storage will require us to call MountMedia() again because the new information which type of storate is used and where it is stored.
                try
				{
                    this.SecCbfs.CreateStorage();
                }
                catch (Exception e)
                {
                    Log.Volume.Error("Retry creating storage...");

                    throw new CBFSCreateStorageException(e);
                }

                Log.Volume.Info("Mounting media..");

                try
                {
                    // set callback timeout to max to avoid take shot at service to mount.
                    this.SecCbfs.MountMedia(Configuration.CallbackTimeout);

                    Log.Volume.Info("Successfuly mounted media...");
                }
                catch (Exception e)
                {
                    Log.Volume.Warn("Error Mounting media", e);

                    if (this.SecCbfs.StoragePresent)
                    {
                        try
                        {
                            this.SecCbfs.DeleteStorage(true);
                        }
                        catch (Exception ex)
                        {
                            Log.Volume.Error("Error deleting storage", ex);
                        }
                    }

                    throw new CBFSMountMediaException(e);
                }
            }
        }

        /// <summary>
        /// Loops until cancellation. Each ejection triggers a remount, and if that fails, a full
        /// teardown followed by one more remount. Failures are only logged and the loop waits for
        /// the next signal.
        /// </summary>
        private void InternalEjectHandler(CancellationToken token)
        {
            while (true)
            {
                try
                {
                    // Wakes when either the token is cancelled or an ejection is signalled.
                    WaitHandle.WaitAny(new[] { token.WaitHandle, this.ejectedMre });
                    // Reset happens before recovery, so an ejection that occurs during recovery
                    // signals again and causes another pass.
                    this.ejectedMre.Reset();
                    // Cancellation wins: if both handles are signalled, the loop exits instead of
                    // remounting.
                    token.ThrowIfCancellationRequested();

                    Log.Volume.Warn("Volume was ejected. Trying to reconnect.");

                    // do not unmount to not annoy the user with "drive still in used" messages
                    try
                    {
                        this.OpenStorageAndAddMountingPoint();
                    }
                    catch (Exception e)
                    {
                        // try a clean unmount from scratch ...
                        Log.Volume.Error("Error mounting eject handler", e);

                        try
                        {
                            this.UnmountSynchronized();
                            this.OpenStorageAndAddMountingPoint();
                        }
                        catch (Exception e2)
                        {
                            Log.Volume.Error("Error in eject handler recovery", e2);
                        }
                    }
				}
                catch (OperationCanceledException)
                {
                    // Only cancellation ends the loop; any other exception is logged and the wait
                    // resumes.
                    break;
                }
                catch (Exception ex)
                {
                    Log.Volume.Warn(ex);
                }
            }
        }

        /// <summary>
        /// Accepts paths with or without a drive letter. It needs SecCbfs, which exists only after
        /// Mount has run once.
        /// </summary>
        public string GetPath(string path)
        {
            return this.SecCbfs.GetPath(this.RemoveDriveLetter(path));
        }

        /// <summary>
        /// Builds the virtual path from the location's folder name and the decoded relative path.
        /// For location path C:\Data with folder name Docs and physical C:\Data\a\b, the relative
        /// a\b is decoded and the result is \Docs\ followed by the decoded a\b.
        /// </summary>
        public string GetVirtualPath(string physicalPath)
        {
            // Header files have no virtual counterpart, so resolving one raises a file-not-found
            // through the assertion helper.
            if (FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(physicalPath)))
            {
                throw Assert.Exception(new Fenvivia.Common.FileNotFoundException("We tried to resolve the virtual path of a physical header file. This should never happen!"), Log.Volume);
            }

            var mountLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalPath);

            // A physical path outside every valid desktop location has no virtual path.
            if (mountLocation == null)
            {
                throw new Fenvivia.Common.FileNotFoundException();
            }

            // split path to mount location
            var splittedPath = Path.GetRelativePath(mountLocation.Path, physicalPath);

            // decode path (this is the virtual path)
            splittedPath = FileSystemUtils.DecodePath(splittedPath, this.usermanagementService.CurrentUser, this.encryptionService);

            if (MicrosoftTeamsProviderLoader.ContainsAppDataFolder(physicalPath))
            {
                // if needed, replace the Browser Data folder with the actual channel name

                var microsoftTeamsProviderLoader = AbstractProviderLoader.GetProvider<MicrosoftTeamsProviderLoader>();
                try
                {
                    var channelName = microsoftTeamsProviderLoader.GetChannelName(physicalPath);
                    splittedPath = Path.Replace(splittedPath, MicrosoftTeamsProviderLoader.ApplicationData, channelName);
                }
                catch (MicrosoftTeamsException mte)
                {
                    // If the channel name cannot be read, the error is logged and the path keeps
                    // its ApplicationData segment.
                    Log.FileSystem.Error(mte);
                }
            }

            // build path again
            splittedPath = $"{Path.DirectorySeparatorChar}{Path.Combine(mountLocation.FolderName, splittedPath)}";

            return splittedPath;
        }

        /// <summary>
        /// Checks whether the given path is an encrypted string.
        /// </summary>
        /// <param name="path">Must be an absolute path!</param>
        /// <returns>True if it is an encrypted string, false otherwise.</returns>
        public bool IsFileNameEncrypted(string path)
        {
            // Only the last segment of the physical path is tested, after its Rentevia affixes are
            // removed.
            var realPath = FilenameHelper.RemoveRenteviaAffixesIfRequired(Path.GetFileName(this.GetPath(path)));
            return this.encryptionService.IsEncryptedString(realPath);
        }

        /// <summary>
        /// Has two modes. A different destination is encrypted directly. Encrypting in place writes
        /// to an intermediate file in the source folder and moves it to the final name, so the
        /// source is released early. Either way the file is closed and a change is notified, the
        /// old access rules are copied, and both paths are purged from the cache.
        /// </summary>
        public void EncryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            // A provider for the path may throw to refuse encryption; with no provider there is no
            // check.
            DesktopLocationManager.Instance.GetProviderLoaderForVirtualPath(absoluteVirtualSourcePath)?.ThrowIfEncryptionIsNotPossible(absoluteVirtualSourcePath);

            var virtualSourcePath = this.RemoveDriveLetter(absoluteVirtualSourcePath);
            var virtualDestinationPath = this.RemoveDriveLetter(absoluteVirtualDestinationPath);
            var physicalSourcePath = this.GetPath(virtualSourcePath);
            var physicalDestinationPath = this.GetPath(virtualDestinationPath);

            SecFile encryptedFile = null;
            FileSecurity previousFilePermissions = null;

            try
            {
                // If the access rules cannot be read, the failure is only logged and no rules are
                // copied afterwards.
                previousFilePermissions = File.GetAccessControl(physicalSourcePath);
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("Failed accessing file permissions while encrypting.", e);
            }

            try
            {
                // string.Equals is ordinal and case-sensitive, so R:\a and r:\a count as different
                // paths and take the direct branch.
                if (!absoluteVirtualSourcePath.Equals(absoluteVirtualDestinationPath))
                {
                    encryptedFile = this.secEncryptionService.EncryptFile(physicalSourcePath, physicalDestinationPath, true, progress, cancellationToken);
                    // The destination is taken from the returned file, because the physical name
                    // of the encrypted file can differ from the resolved path.
                    physicalDestinationPath = encryptedFile.FullPath;
                }
                else
                {
                    // encryption process could be time consuming process so we need to close the source file as soon as possible.
                    var intermediateFile = Path.GetRandomFileName();
                    var intermediatePath = Path.Combine(Path.GetDirectoryName(physicalSourcePath), FilenameHelper.AddRenteviaExtension(intermediateFile));
                    intermediatePath = Path.MakeUnique(intermediatePath);

                    encryptedFile = this.secEncryptionService.EncryptFile(physicalSourcePath, intermediatePath, false, progress, cancellationToken);
                    // The final physical name comes from the encrypted file for the virtual
                    // destination name, in the destination's physical folder.
                    var encryptedFilename = encryptedFile.GetPhysicalFilename(Path.GetFileName(absoluteVirtualDestinationPath));
                    physicalDestinationPath = Path.Combine(Path.GetDirectoryName(physicalDestinationPath), encryptedFilename);
                    Fenvivia.Common.IO.File.Move(encryptedFile.Stream, physicalDestinationPath);
                }
            }
            finally
            {
                // Runs even when encryption throws, but only if the service returned a file.
                if (encryptedFile != null)
                {
                    encryptedFile.CloseFile(false);
                    this.SecCbfs.NotifyDirectoryChange(this.RemoveDriveLetter(absoluteVirtualSourcePath), Utils.Cbfs.CBNotifyFileAction.CBFS_NOTIFY_FLAG_MODIFIED, true);
                }
            }

            try
            {
                if (previousFilePermissions != null)
                {
                    // Only the Access section is applied, so owner and audit rules on the new file
                    // are not copied.
                    File.SetAccessControl(physicalDestinationPath, previousFilePermissions, AccessControlSections.Access);
                }
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("Failed setting file permissions after transforming plaintext file to encrypted one.", e);
            }

            CacheManager.GetInstance().PurgeCache(new List<string>
            {
                virtualSourcePath,
                virtualDestinationPath
            }, new List<string> {physicalSourcePath, physicalDestinationPath});

            DefaultRenteviaSettings.Instance.TutorialSettings.MarkFileEncryptedAsDone();
        }

        /// <summary>
        /// Mirrors EncryptFile, without the provider check or the tutorial step. In the direct
        /// branch the destination keeps its resolved physical path instead of one taken from the
        /// returned file.
        /// </summary>
        public void DecryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            var virtualSourcePath = this.RemoveDriveLetter(absoluteVirtualSourcePath);
            var virtualDestinationPath = this.RemoveDriveLetter(absoluteVirtualDestinationPath);
            var physicalSourcePath = this.GetPath(virtualSourcePath);
            var physicalDestinationPath = this.GetPath(virtualDestinationPath);

            SecFile decryptedFile = null;
            FileSecurity previousFilePermissions = null;

            try
            {
                previousFilePermissions = File.GetAccessControl(physicalSourcePath);
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("Failed accessing file permissions while decrypting.", e);
            }

            try
            {
                if (!absoluteVirtualSourcePath.Equals(absoluteVirtualDestinationPath))
                {
                    decryptedFile = this.secEncryptionService.DecryptFile(physicalSourcePath, physicalDestinationPath, true, progress, cancellationToken);
                }
                else
                {
                    // decryption process could be time consuming process so we need to close the source file as soon as possible.
                    var intermediateFile = Path.GetRandomFileName();
                    // Unlike encryption, the intermediate file gets no Rentevia extension and the
                    // final name is the plain virtual file name.
                    var intermediatePath = Path.Combine(Path.GetDirectoryName(physicalSourcePath), intermediateFile);
                    intermediatePath = Path.MakeUnique(intermediatePath);

                    decryptedFile = this.secEncryptionService.DecryptFile(physicalSourcePath, intermediatePath, false, progress, cancellationToken);
                    var decryptedFilename = Path.GetFileName(absoluteVirtualDestinationPath);
                    physicalDestinationPath = Path.Combine(Path.GetDirectoryName(physicalDestinationPath), decryptedFilename);

                    Fenvivia.Common.IO.File.Move(decryptedFile.Stream, physicalDestinationPath);
                }
            }
            finally
            {
                if (decryptedFile != null)
                {
                    decryptedFile.CloseFile(false);
                    this.SecCbfs.NotifyDirectoryChange(this.RemoveDriveLetter(absoluteVirtualSourcePath), Utils.Cbfs.CBNotifyFileAction.CBFS_NOTIFY_FLAG_MODIFIED, true);
                }
            }

            try
            {
                if (previousFilePermissions != null)
                {
                    File.SetAccessControl(physicalDestinationPath, previousFilePermissions, AccessControlSections.Access);
                }
            }
            catch (Exception e)
            {
                Log.FileSystem.Error("Failed setting file permissions after transforming encrypted file to decrypted one.", e);
            }

            CacheManager.GetInstance().PurgeCache(new List<string>
            {
                virtualSourcePath,
                virtualDestinationPath
            }, new List<string> {physicalSourcePath, physicalDestinationPath});
        }

        public void DecryptFilename(string absoluteVirtualPath)
        {
            this.CryptFilename(absoluteVirtualPath, false);
        }

        public void EncryptFilename(string absoluteVirtualPath)
        {
            this.CryptFilename(absoluteVirtualPath, true);
        }

        private void CryptFilename(string absoluteVirtualPath, bool encrypt)
        {
            // Does nothing when the name is already in the requested state; for example,
            // encrypt=true on an encrypted name returns at once.
            if (this.IsFileNameEncrypted(absoluteVirtualPath) == encrypt)
            {
                return;
            }

            var virtualPath = this.RemoveDriveLetter(absoluteVirtualPath);
            var physicalPath = this.GetPath(virtualPath);

            // This passes the physical path, and the restore after the rename uses the
            // re-resolved physical path. The read-only flag is cleared so the rename can proceed
            // and is put back afterwards.
            var previousReadOnlyState = this.GetOrSetReadOnlyAttribute(physicalPath, false);

            this.secEncryptionService.CryptFilename(physicalPath, encrypt);

            CacheManager.GetInstance().PurgeCache(virtualPath, physicalPath);

            // The virtual path is resolved again because the rename changed the physical name that
            // the read-only flag must be restored on.
            var physicalPathNow = this.GetPath(virtualPath);

            this.GetOrSetReadOnlyAttribute(physicalPathNow, previousReadOnlyState);
        }

        /// <summary>
        /// Opens the item for read with full sharing and returns the key holder ids from its
        /// header; the using block disposes the item on every path.
        /// </summary>
        public List<string> GetPermissionIds(string virtualPath, bool verifyAccess)
        {
            using (var item = SecItem.Get(this.GetPath(virtualPath), FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal, verifyAccess))
            {
                return item.Header.EncryptedFileKeys.Select(x => x.KeyHolderId).ToList();
            }
        }

        /// <summary>
        /// Returns the flag's state before the call and writes attributes only when they differ. A
        /// read-only file with false requested is cleared and returns true, and passing that true
        /// back later restores the flag.
        /// </summary>
        private bool GetOrSetReadOnlyAttribute(string physicalPath, bool readOnlyState)
        {
            // check the read only attribute and set it to the requested state
            var fileAttributes = Fenvivia.Common.IO.File.GetAttributes(physicalPath);
            var isReadOnly = fileAttributes.HasFlag(FileAttributes.ReadOnly);

            if (isReadOnly && !readOnlyState)
            {
                Fenvivia.Common.IO.File.SetAttributes(physicalPath, fileAttributes & ~FileAttributes.ReadOnly);
            }
            else if (!isReadOnly && readOnlyState)
            {
                Fenvivia.Common.IO.File.SetAttributes(physicalPath, fileAttributes | FileAttributes.ReadOnly);
            }
            return isReadOnly;
        }

        /// <summary>
        /// Uses the same read-only pattern as CryptFilename: clear, change, purge, re-resolve,
        /// restore.
        /// </summary>
        public void SetPermissionForFile(string absoluteVirtualPath, List<IKeyHolder> permissionKeyHolders)
        {
            var virtualPath = this.RemoveDriveLetter(absoluteVirtualPath);
            var physialPath = this.GetPath(virtualPath);

            var previousReadOnlyState = this.GetOrSetReadOnlyAttribute(physialPath, false);

            this.secEncryptionService.SetPermissions(physialPath, permissionKeyHolders);

            CacheManager.GetInstance().PurgeCache(virtualPath, physialPath);

            var physicalPathNow = this.GetPath(virtualPath);

            this.GetOrSetReadOnlyAttribute(physicalPathNow, previousReadOnlyState);
        }

        public void CreateEncryptedDirectory(string absoluteVirtualPath)
        {
            this.CreateDirectoryBase(absoluteVirtualPath, true);
        }

        public void CreatePlaintextDirectory(string absoluteVirtualPath)
        {
            this.CreateDirectoryBase(absoluteVirtualPath, false);
        }

        /// <summary>
        /// The parent is mapped to a physical path and the plain new folder name is appended; the
        /// encryption service decides how the folder is stored.
        /// </summary>
        private void CreateDirectoryBase(string absoluteVirtualPath, bool encrypt)
        {
            var virtualPath = this.RemoveDriveLetter(absoluteVirtualPath);
            var physicalPath = this.GetPath(Path.GetDirectoryName(absoluteVirtualPath));
            var newFolderName = Path.GetFileName(absoluteVirtualPath);

            this.secEncryptionService.CreateDirectory(Path.Combine(physicalPath, newFolderName), encrypt);

            CacheManager.GetInstance().PurgeCache(virtualPath);
            // Unlike DeleteItem for files, the notification names the new folder itself as added.
            this.SecCbfs.NotifyDirectoryChange(virtualPath, Utils.Cbfs.CBNotifyFileAction.CBFS_NOTIFY_FLAG_ADDED, true);
        }

        /// <summary>
        /// If the path includes already-encoded Rentevia affixes we don't want to encode them additionally.
        /// </summary>
        public bool IsCryptOperationReasonable(string virtualPath, bool encrypt)
        {
            // A path that names an existing file is always accepted.
            if (Fenvivia.Common.IO.File.Exists(virtualPath))
            {
                return true;
            }
            // If it is a directory we need to check if there are now already-encoded affixes.
            if (Regex.IsMatch(virtualPath, @"(^|\\)" + (encrypt ? FilenameHelper.EncodedAffixes.Replace(".", "\\.") : FilenameHelper.DecodedAffixes.Replace(".", "\\.")) + @"($|\\)", RegexOptions.CultureInvariant))
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Handles are closed first, then the item is deleted as a folder or as a file; if it
        /// exists as neither, nothing happens.
        /// </summary>
        public void DeleteItem(string absoluteVirtualPath)
        {
            var physialPath = this.GetPath(absoluteVirtualPath);

            this.PrepareForDeletion(physialPath);

            if (Fenvivia.Common.IO.Directory.Exists(physialPath))
            {
                Fenvivia.Common.IO.Directory.Delete(physialPath, true, true);

                // delete key file cache
                CacheManager.GetInstance().ClearCacheIfNeeded();

                // A removed folder is notified at its own path, while a removed file is notified
                // at its parent folder.
                this.SecCbfs.NotifyDirectoryChange(this.RemoveDriveLetter(absoluteVirtualPath), Utils.Cbfs.CBNotifyFileAction.CBFS_NOTIFY_FLAG_REMOVED, true);
            }
            else if (Fenvivia.Common.IO.File.Exists(physialPath))
            {
                Fenvivia.Common.IO.File.Delete(physialPath, true);

                // delete key file cache
                CacheManager.GetInstance().ClearCacheIfNeeded();

                this.SecCbfs.NotifyDirectoryChange(this.RemoveDriveLetter(Path.GetDirectoryName(absoluteVirtualPath)), Utils.Cbfs.CBNotifyFileAction.CBFS_NOTIFY_FLAG_REMOVED, true);
            }
        }

        /// <summary>
        /// Pending delayed closes run first, then CBFS closes any handles still open on the path,
        /// so the delete is not blocked.
        /// </summary>
        public void PrepareForDeletion(string phyiscalPathToDelete)
        {
            SecFileDelayedCloseHandler.Current.PerformClose(phyiscalPathToDelete, FileSystemRights.Read, FileShare.None);
            // otherwise the decrypted file to delete remains open
            this.SecCbfs.CloseHandles(phyiscalPathToDelete);
        }

        /// <summary>
        /// R:\a\b becomes \a\b, R: becomes an empty string, and paths without a colon in the second
        /// position, or shorter than two characters, are returned unchanged.
        /// </summary>
        private string RemoveDriveLetter(string path)
        {
            if (path.Length < 2 || path[1] != ':')
            {
                return path;
            }

            return path.Substring(2);
        }

        /// <summary>
        /// Copies only the Access section of the security rules plus the creation, access and write
        /// times; drive letters are stripped inside GetPath.
        /// </summary>
        public void CopyDirectoryProperties(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath)
        {
            var physicalSourcePath = this.GetPath(absoluteVirtualSourcePath);
            var physicalDestinationPath = this.GetPath(absoluteVirtualDestinationPath);

            var sourceSecurity = Alphaleonis.Win32.Filesystem.Directory.GetAccessControl(physicalSourcePath);
            var sourceInfo = Fenvivia.Common.IO.File.GetFileSystemEntryInfo(physicalSourcePath);

            Alphaleonis.Win32.Filesystem.Directory.SetAccessControl(physicalDestinationPath, sourceSecurity, AccessControlSections.Access);
            Fenvivia.Common.IO.Directory.SetFileTime(physicalDestinationPath, sourceInfo.Created, sourceInfo.LastAccessed, sourceInfo.LastModified);
        }

        /// <summary>
        /// Used for outside changes, i.e. changes that are not made through the CBFS.
        /// </summary>
        public void NotifyCbfsChange(string relativeVirtualPath, Utils.Cbfs.CBNotifyFileAction action)
        {
            // Passes false as the last argument, where every internal notification in this class
            // passes true.
            this.SecCbfs.NotifyDirectoryChange(relativeVirtualPath, action, false);
        }

        private void OnSettingsPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only the algorithm and block size properties update the header defaults; other
            // settings changes are ignored.
            var keyChanged = e.PropertyName == nameof(this.settings.EncryptionAlgorithm);
            var blockSizeChanged = e.PropertyName == nameof(this.settings.BlockSize);

            if (keyChanged || blockSizeChanged)
            {
                this.encryptionService.SetDefaultHeaderValues(this.settings.EncryptionAlgorithm.KeySize, this.settings.BlockSize);
            }
        }

        /// <summary>
        /// Always sets Mounted, but notifies only on the first mount. A remount by the eject
        /// handler finds the state already Mounted and raises nothing.
        /// </summary>
        void OnMount(object sender, CbfsMountEventArgs e)
        {
            var previousMountState = this.MountState;
            this.MountState = MountState.Mounted;

            if (previousMountState == MountState.Mounting)
            {
                this.@delegate.OnVolumeMounted();
                this.OnVolumeChanged?.Invoke(this, new VolumeChangedEventArgs(this.MountState));
            }
        }

        /// <summary>
        /// An unmount that Unmount did not start sets Unmounted without notifying the delegate or
        /// listeners.
        /// </summary>
        void OnUnmount(object sender, CbfsUnmountEventArgs e)
        {
            var previousMountState = this.MountState;
            this.MountState = MountState.Unmounted;

            if (previousMountState == MountState.Unmounting)
            {
                this.@delegate.OnVolumeUnmounted();
                this.OnVolumeChanged?.Invoke(this, new VolumeChangedEventArgs(this.MountState));
            }
        }

        /// <summary>
        /// Only signals; the remount work runs on the eject handler thread, not inside this
        /// callback.
        /// </summary>
        void OnEjected(object sender, CbfsEjectedEventArgs e)
        {
            this.ejectedMre.Set();
        }
    }

    /// <summary>
    /// Carries the mount state at the moment the event was raised, and the value cannot be changed
    /// afterwards.
    /// </summary>
    public class VolumeChangedEventArgs : EventArgs
    {
        private readonly MountState state;

        public VolumeChangedEventArgs(MountState state)
        {
            this.state = state;
        }

        public MountState State => this.state;
    }
}
