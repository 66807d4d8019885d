/*
 * Connects the core services to the desktop side: it builds the file-system service, registers for
 * file-cache invalidation and sets up the desktop location manager, then follows the user
 * lifecycle. When a user change invalidates the session, it stops location refresh and unmounts
 * the volume. After the change it restarts the core in the background. A successful OnComplete
 * configures locations, starts refreshing and mounts the volume. Public-link sharing goes through
 * MobileLocationForPaths, then PublicLinkFileInfoForFile for each file, then
 * ShareSecurePublicLink, which hands the result to the delegate. Mount and unmount failures block
 * the calling thread until the delegate decides whether to retry.
 */
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Core.IO;
using Rentevia.Core.Location;
using Rentevia.Core.Shareable;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.WebDownload;
using Rentevia.Desktop;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Implements IFileCacheHelperDelegate so that the cache invalidation callbacks registered in
    /// the constructor arrive at OnItemInvalidated and OnInvalidated.
    /// </summary>
    public class RenteviaDesktop : RenteviaBase, IFileCacheHelperDelegate
    {
        /// <summary>
        /// Passed as the event and flag arguments of SHChangeNotifyWithPath once a Dropbox item has
        /// been made local.
        /// </summary>
        private const uint ShcneUpdateItem = 0x2000;
        private const uint ShcnfFlush = 0x1000;

        /// <summary>
        /// DesktopLocationManager.Init runs here, before any of the callbacks below use
        /// DesktopLocationManager.Instance.
        /// </summary>
        public RenteviaDesktop([NotNull] IRenteviaDesktopDelegate @delegate)
            : base(@delegate)
        {
            FileSystemService = new FileSystemService(Core, @delegate);
            FileCacheHelper.RegisterDelegate(this);
            DesktopLocationManager.Init(DaoFactory.MobileLocationDao);
        }

        /// <summary>
        /// Views Delegate as the desktop delegate so desktop-only callbacks such as mount and
        /// unmount failures can be raised; the cast throws InvalidCastException if Delegate holds
        /// any other type.
        /// </summary>
        private IRenteviaDesktopDelegate GlobalDelegate => (IRenteviaDesktopDelegate)Delegate;

        /// <summary>
        /// Assigned in the constructor; the private setter keeps outside callers from replacing it.
        /// </summary>
        [CanBeNull]
        public IFileSystemService FileSystemService { get; private set; }
        /// <summary>
        /// Holds the source that the latest StartAsync call hands to Core.Start; each call replaces
        /// it.
        /// </summary>
        [CanBeNull]
        private CancellationTokenSource cancellationTokenSource;

        /// <summary>
        /// Clears the encryption header cache for each physical path of the invalidated item,
        /// except for the reasons listed below. For example, a Dropbox reason returns at once and
        /// nothing is cleared, while any other reason clears every listed path.
        /// </summary>
        public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
        {
            // The list is rebuilt on every callback; Contains is a linear scan over these six
            // reasons.
            var skipReasons = new List<FileCacheItemInvalidatedReason>
            {
                FileCacheItemInvalidatedReason.Mfl,
                FileCacheItemInvalidatedReason.LocalFile,
                FileCacheItemInvalidatedReason.Dropbox,
                FileCacheItemInvalidatedReason.GoogleDrive,
                FileCacheItemInvalidatedReason.Unvalidated,
                FileCacheItemInvalidatedReason.MigratedHeader
            };

            // telling CBFS to invalidate its caches might result into downloading of the whole file
            if (skipReasons.Contains(args.Reason))
            {
                return;
            }

            // An empty PhysicalPaths collection leaves every cache untouched.
            foreach (var physicalPath in args.PhysicalPaths)
            {
                Core.EncryptionService.InvalidateHeaderCaches(physicalPath);
            }
        }

        /// <summary>
        /// Drops every header cache at once, with no per-path filtering.
        /// </summary>
        public void OnInvalidated()
        {
            Core.EncryptionService.InvalidateHeaderCaches();
        }

        /// <summary>
        /// If the change invalidates the session, location refresh is stopped and the volume
        /// unmounted before the base handler's work is followed by the user switch.
        /// </summary>
        public override void OnUserWillChange(UserChangedContext userChangedContext)
        {
            base.OnUserWillChange(userChangedContext);

            if (userChangedContext.Invalidated)
            {
                DesktopLocationManager.Instance.StopRefreshLocations();
                UnmountVolume();
            }
        }

        /// <summary>
        /// An invalidated change restarts the core in the background. A change that is neither
        /// invalidated nor switched only reloads the location rules for the same user. A switched
        /// but valid change does neither. The file cache is notified in all three cases.
        /// </summary>
        public override void OnUserDidChange(UserChangedContext userChangedContext)
        {
            base.OnUserDidChange(userChangedContext);

            if (userChangedContext.Invalidated)
            {
                StartAsync();
            }

            if (!userChangedContext.Invalidated && !userChangedContext.Switched)
            {
                configureForUser(Core.CurrentUser);
            }

            FileCacheHelper.NotifyInvalidated();
        }

        /// <summary>
        /// Pulls the location ids out of the user's required and whitelisted sets; if either set is
        /// null, null is passed instead of a list.
        /// </summary>
        private void configureForUser(IUser user)
        {
            var requiredLocations = user.RequiredLocations?.Locations.Select(location => location.Location).ToList();
            var whitelistedLocations = user.WhitelistedLocations?.Locations.Select(location => location.Location).ToList();

            DesktopLocationManager.Instance.RefreshLocations(user.MaxLocations, requiredLocations, whitelistedLocations, true);
        }

        /// <summary>
        /// On success the order matters: the delegate is told the user is ready, then locations are
        /// configured and refreshing begins before MountVolume. Because of this, the mounted volume
        /// reflects the current locations. MountVolume can block while it waits on retry prompts.
        /// The no-location notice comes after mounting, and the base handler runs last.
        /// </summary>
        public override void OnComplete(bool canceled)
        {
            if (canceled)
            {
                base.OnComplete(true);
            }
            else
            {
                GlobalDelegate.OnCurrentUserInitialized();
                configureForUser(Core.CurrentUser);
                DesktopLocationManager.Instance.StartRefreshLocations();
                MountVolume();

                if (!DesktopLocationManager.Instance.StoredDesktopLocations.Any())
                {
                    GlobalDelegate.OnNoLocationDefined();
                }

                base.OnComplete(false);
            }
        }

        /// <summary>
        /// Returns at once; Core.Start runs on a thread-pool task. The lambda reads the field when
        /// it runs, so a second StartAsync call made before the task starts can swap the source it
        /// receives.
        /// </summary>
        public void StartAsync([CanBeNull] CancellationTokenSource cancellationTokenSource = null)
        {
            this.cancellationTokenSource = cancellationTokenSource ?? new CancellationTokenSource();

            Task.Factory.StartNew(() =>
            {
                Core.Start(this.cancellationTokenSource);
            });
        }

        /// <summary>
        /// Fire-and-forget; the task is not returned, so failures in unlink are not seen by the
        /// caller.
        /// </summary>
        public void UnlinkAsync() => Task.Factory.StartNew(unlink);

        /// <summary>
        /// Unlinks the core with a token that can never be canceled, then unmounts the volume.
        /// </summary>
        private void unlink()
        {
            Core.Unlink(default(CancellationToken));
            UnmountVolume();
        }

        /// <summary>
        /// Creates the ad hoc group for the key holders first, so it exists before the permissions
        /// that reference it are written to the path.
        /// </summary>
        public void SetPermissions([NotNull] string path, [NotNull] List<IKeyHolder> permissionKeyHolders, CancellationToken cancellationToken)
        {
            Core.UserManagementService.CreateAdhocGroupForKeyHoldersIfRequired(permissionKeyHolders, cancellationToken);
            FileSystemService.SetPermissions(path, permissionKeyHolders);
        }

        /// <summary>
        /// Cancellation is checked only before the call; once EncryptFilename starts it runs to the
        /// end.
        /// </summary>
        public void EncryptFilename([NotNull] string path, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            FileSystemService.EncryptFilename(path);
        }

        public void DecryptFilename([NotNull] string path, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            FileSystemService.DecryptFilename(path);
        }

        /// <summary>
        /// Creates a location for the provider's storage type. The new id is written back only if
        /// the source was not canceled, yet the location is returned either way.
        /// </summary>
        public MobileLocation CreateMobileLocation(IDesktopLocation desktopLocation, CancellationTokenSource cts)
        {
            var mobileLocation = CreateMobileLocation(desktopLocation.Provider.StorageType, cts);

            if (!cts.IsCancellationRequested)
            {
                desktopLocation.MobileLocationId = mobileLocation.Id;
            }

            return mobileLocation;
        }

        /// <summary>
        /// Reuses the stored id when it is non-blank and still resolves; otherwise it searches or
        /// creates by storage type. For example, an id of "  " counts as blank and goes straight to
        /// the storage-type lookup. The id is written back only when not canceled.
        /// </summary>
        public MobileLocation FindOrCreateMobileLocation(IDesktopLocation desktopLocation, CancellationTokenSource cts)
        {
            MobileLocation mobileLocation;

            if (String.IsNullOrWhiteSpace(desktopLocation.MobileLocationId) ||
                !TryFindMobileLocation(desktopLocation.MobileLocationId, out mobileLocation))
            {
                mobileLocation = FindOrCreateMobileLocation(desktopLocation.Provider.StorageType, cts);
            }

            if (!cts.IsCancellationRequested)
            {
                desktopLocation.MobileLocationId = mobileLocation.Id;
            }

            return mobileLocation;
        }

        /// <summary>
        /// Runs in the background. It resolves the virtual path to its plain path, asks Dropbox to
        /// make the item local and then tells the shell that the virtual path changed. Any
        /// exception is logged and reported through the delegate, not thrown.
        /// </summary>
        public void DownloadDropboxSmartSyncAsync(string virtualPath)
        {
            var cts = new CancellationTokenSource();

            Task.Factory.StartNew(() =>
            {
                try
                {
                    var plainPath = FileSystemService.GetPlainPath(virtualPath);

                    DropboxHelper.MakeItemLocal(plainPath);
                    // A fixed one-second pause separates the Dropbox request from the shell
                    // notification.
                    System.Threading.Thread.Sleep(1000);
                    GeneralNative.SHChangeNotifyWithPath(ShcneUpdateItem, ShcnfFlush, virtualPath);
                }
                catch (Exception ex)
                {
                    Log.FileSystem.Error("failed to make item local");
                    Log.FileSystem.Error(ex);
                    Delegate.OnDownloadDropboxSmartSyncFailed(ex, virtualPath);
                }
            }, cts.Token);
        }

        // creates a Location-Object for current configured locations
        [CanBeNull]
        public MobileLocation MobileLocationForPaths([NotNull] IEnumerable<string> virtualPaths, bool unlink = false)
        {
            // Every path must map to the same mobile location, compared with Equals; a mismatch is
            // logged and raises ArgumentException. An empty sequence returns null. For example,
            // two files in one configured folder give one location, while files from two different
            // providers throw.
            MobileLocation mobileLocation = null;

            foreach (var virtualPath in virtualPaths)
            {
                var plainPath = FileSystemService.GetPlainPath(virtualPath);
                var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationObjectForPhysicalPath(plainPath);

                if (unlink)
                {
                    // Cleared after the first path, so only the first path's desktop location has
                    // its mobile location deleted before the lookup recreates it.
                    unlink = false; // only unlink once
                    DeleteMobileLocationForDesktopLocation(desktopLocation);
                }

                // A fresh source that is never canceled, so the found or created id is always
                // stored on the desktop location.
                var newMobileLocation = FindOrCreateMobileLocation(desktopLocation, new CancellationTokenSource());

                if (mobileLocation != null && !Equals(newMobileLocation, mobileLocation))
                {
                    Log.PublicLink.Error(@"cannot create public links from multiple locations. ({0} ⇔ {1})", newMobileLocation.DisplayName, mobileLocation.DisplayName);
                    throw new ArgumentException(@"only public links of items within the same storage type are supported.");
                }

                mobileLocation = newMobileLocation;
            }

            return mobileLocation;
        }

        // decrypts the filename and key of a file and builds a shareable file-object
        [NotNull]
        public FileInfo PublicLinkFileInfoForFile(string virtualPath, [NotNull] MobileLocation mobileLocation, CancellationToken cancellationToken = default(CancellationToken))
        {
            // Resolves the desktop location of the file and rejects providers without secure
            // public link support. It then reads the key, names and size from the encrypted file's
            // header before making any remote call.
            var plainPath = FileSystemService.GetPlainPath(virtualPath);
            var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationObjectForPhysicalPath(plainPath);

            // only provide links for supported storages
            if (!desktopLocation.IsProvider || !desktopLocation.Provider.ShareSecurePublicLinkSupported || !desktopLocation.IsProvider)
            {
                throw new ShareSecurePublicLinkNotSupportedException(desktopLocation.Name, desktopLocation.IsProvider);
            }
                        
            IAesKey fileKey;
            string filename, encryptedFilename;
            long fileSize;
            bool hasEncryptedFilename;

            // The using block closes the file before the remote lookups, so no handle stays open
            // during network calls.
            using (var file = SecItem.Get(plainPath, FileMode.Open,
                FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize,
                FileShare.Read, FileFlags.None, FileAttributes.Normal, Core))
            {
                fileKey = file.Header.FileKey;
                filename = file.GetVirtualFilename();
                encryptedFilename = file.Filename;
                hasEncryptedFilename = file.HasEncryptedFilename;
                var fileInfo = File.GetFileSystemEntryInfo(file.FullPath);
                // The plain size is the size on disk minus the header overhead; for example,
                // 10,240 bytes on disk with 1,024 bytes of overhead gives 9,216.
                fileSize = fileInfo.FileSize - file.Header.GetOverhead();
            }

            // Checked once, after the local read and before the remote lookups.
            cancellationToken.ThrowIfCancellationRequested();

            try
            {
                // this will return a cloudItem (which only contains the IStorageId of current object) 
                // created from a String path, just if the String path exists.
                var objectRelativePath = desktopLocation.GetRelativePath(plainPath);
                // The item is looked up by its path relative to the desktop location, so the link
                // is made for the file's current path.
                var mobileLocationFile = mobileLocation.GetItemFromPath(objectRelativePath, cancellationToken);
                var publicLink = mobileLocation.GetPublicLink(mobileLocationFile, cancellationToken);

                // we need the current path of the file and not the old path stored in the publicLink 
                // because cloud services return 'old' publicLinks for items unchanged
                return new FileInfo(filename, encryptedFilename, hasEncryptedFilename, mobileLocationFile.StorageId, publicLink, fileKey, fileSize);
            }
            catch (ResourceNotFoundException)
            {
                // A missing remote item is reported as a wrong linked account for this provider,
                // not as a missing file.
                Log.PublicLink.Error(@"item {0} not exists", desktopLocation.Name);
                throw new WrongAccountLinkedException(desktopLocation.Provider.GetName());
            }
        }

        public void ShareSecurePublicLink(List<FileInfo> fileInfos, [NotNull] MobileLocation mobileLocation, CancellationToken cancellationToken = default(CancellationToken))
        {
            // The authorization code is optional: a KeyServerException is logged as a warning and
            // null goes to the delegate.
            string authorizationCode = null;

            try
            {
                authorizationCode = Core.UserManagementService.KeyServer.GetAuthorizationCode(cancellationToken);
            }
            catch (KeyServerException ke)
            {
                Log.PublicLink.Warn(@"could not get authorization code");
                Log.PublicLink.Warn(ke);
            }

            // Unlike the key server call, a failure while reading the account info is not caught
            // and reaches the caller.
            var storageAccountId = mobileLocation.Operator.GetAccountInfo(cancellationToken).Id;
            var shareableData = new ShareableData(fileInfos, storageAccountId, mobileLocation.StorageType, Core.CurrentUser.Id);

            Log.PublicLink.InfoWithData(@"sharing data", shareableData);
            Delegate.OnSharePublicLink(shareableData, authorizationCode);
        }

        /// <summary>
        /// Retries until the mount succeeds or the delegate declines a retry. A declined failure
        /// ends the method without rethrowing, so callers cannot tell a failed mount from a
        /// successful one.
        /// </summary>
        public void MountVolume()
        {
            while (true)
            {
                try
                {
                    FileSystemService.MountVolume();
                }
                catch (Exception e)
                {
                    var context = showRetryNotification(e, GlobalDelegate);
                    if (context.ShouldRetry)
                    {
                        continue;
                    }
                }

                break;
            }
        }

        public void UnmountVolume()
        {
            // Returns without doing anything when no volume is mounted.
            if (!FileSystemService.IsVolumeMounted)
            {
                return;
            }

            while (true)
            {
                try
                {
                    FileSystemService.UnmountVolume();
                }
                catch (Exception e)
                {
                    var context = showRetryNotification(e, GlobalDelegate, true);
                    if (context.ShouldRetry)
                    {
                        continue;
                    }
                }

                break;
            }
        }

        /// <summary>
        /// Turns the delegate's callback into a blocking call: the calling thread waits on the
        /// event until the callback stores its context and signals. If the callback passes a null
        /// context, the caller's ShouldRetry check throws NullReferenceException.
        /// </summary>
        private MountingFailureRecoveryContext showRetryNotification(Exception exception, IRenteviaDesktopDelegate @delegate, bool unmount = false)
        {
            MountingFailureRecoveryContext mountingFailureRecoveryContext = null;
            var waitHandle = new ManualResetEvent(false);

            if (unmount)
            {
                GlobalDelegate.OnUnmountVolumeFailed(exception, context => 
                {
                    mountingFailureRecoveryContext = context;
                    waitHandle.Set();
                });
            }
            else
            {
                @delegate.OnMountFailed(exception, context =>
                {
                    mountingFailureRecoveryContext = context;
                    waitHandle.Set();
                });
            }
        
            // No timeout, so the thread waits until the delegate invokes the callback.
            waitHandle.WaitOne();

            return mountingFailureRecoveryContext;
        }

        /// <summary>
        /// Removes all references to the location stored in all clouds.
        /// There are two know current usages: delete location and replace location.
        /// </summary>
        public void DeleteMobileLocationForDesktopLocation(IDesktopLocation location)
        {
            // delete mobile location from all online drives
            DeleteMobileLocation(location.MobileLocationId);
            
            // any desktop location could have been stored in preferences
            DesktopLocationManager.Instance.StoredDesktopLocations
                .Where(l => String.Equals(l.MobileLocationId, location.MobileLocationId, StringComparison.Ordinal))
                .ToList().ForEach(l => l.MobileLocationId = null);
        }
    }
}
