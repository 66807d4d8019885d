using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Core.IO;
using Rentevia.Core.Location;
using Rentevia.Core.Shareable;
using Rentevia.Core.States.Core;
using Rentevia.Core.States.Protection;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using FileInfo = Rentevia.Core.Shareable.FileInfo;

namespace Rentevia.FileSystem
{
  public class RenteviaDesktopApp : AbstractLocationService, IFileCacheDelegate
  {
    /// <summary>
    /// Remembers verified combinations of desktop locations and mobile locations for two minutes.
    /// </summary>
    private static readonly KeyCache MOBILE_LOCATION_SIGN_EXPIRATION_CACHE = CacheFactory.CreateKeyCache(new CacheConfiguration
        {
          ExpirationTime = TimeSpan.FromMinutes(2),
        });

    private IRenteviaDesktopDelegate Desktop()
    {
      return (IRenteviaDesktopDelegate) Delegate;
    }

    public IFileSystemService FileSystemService { get; private set; }

    public IPathConverterService PathConverterService { get; private set; }

    public RenteviaDesktopApp(RenteviaCore core, IRenteviaDesktopDelegate @delegate, LifecycleService lifecycleService, ProtectionService protectionService, IRenteviaCoreDelegateRouter coreDelegate) : base(core, @delegate, lifecycleService, protectionService, coreDelegate)
    {
      // set file system service
      FileSystemService = new FileSystemService(core, @delegate);

      // set path converter
      PathConverterService = new PathConverterService(FileSystemService, DefaultRenteviaSettings.Instance.VolumeSettings);

      FileCache.RegisterDelegate(this);

      DesktopLocationManager.Init(DefaultRenteviaSettings.Instance, DaoFactory.MobileLocationDao, PathConverterService);

      // request a remount on location changes, when the virtual drive is mounted
      var locationChanged = Observable.FromEventPattern<LocationChangedEventArgs>(DesktopLocationManager.Instance, "PropertyChanged")
        .WithLatestFrom(Core.State, (eventPattern, coreState) => new { CoreState = coreState, EventArgs = eventPattern.EventArgs })
        .Where(t => t.CoreState.AsEnum != RenteviaCoreState.CoreState.Shutdown)
        .Select(t => t.EventArgs).Where(n => !n.SpecializedInstance).Where(n => n.PropertyName == "Name")
        .Where(IsRelevantProcessChange);
      // The 2 second throttle folds a burst of renames into a single remount request.
      Disposable.Add(locationChanged.Throttle(TimeSpan.FromSeconds(2))
                                    .Subscribe(Desktop().OnRemountRequired));

      // forward missing locations to the delegate
      var locationRemoved = Observable.FromEventPattern<LocationMissingEventArgs>(DesktopLocationManager.Instance, "LocationNotFound")
                                      .WithLatestFrom(Core.State, (eventPattern, coreState) => new { CoreState = coreState, EventArgs = eventPattern.EventArgs })
                                      .Where(t => t.CoreState.AsEnum != RenteviaCoreState.CoreState.Shutdown)
                                      .Select(t => t.EventArgs);
      Disposable.Add(locationRemoved.Subscribe(Desktop().OnLocationMissing));

      // end the session when the protection gets locked while the volume is mounted
      Disposable.Add(Protection.State.Where(IsRelevantProcessChange).ObserveOn(TaskPoolScheduler.Default).Subscribe(TriggerRefresh));

      // end the session when the core leaves the running state while the volume is mounted
      Disposable.Add(Core.State.Where(IsRelevantProcessChange).ObserveOn(TaskPoolScheduler.Default).Subscribe(TriggerRefresh));

      // start the session when the core is running, the protection is unlocked and the volume is not mounted
      Disposable.Add(Core.State.CombineLatest(Protection.State, Tuple.Create).Where(IsRelevantProcessChange).ObserveOn(TaskPoolScheduler.Default).Subscribe(TriggerMountVolumeAsync));
    }

    private bool IsRelevantProcessChange(LocationChangedEventArgs args)
    {
      return FileSystemService.IsVolumeMounted;
    }

    private bool IsRelevantProcessChange(ProtectionState state)
    {
      return state == ProtectionState.Locked && FileSystemService.IsVolumeMounted;
    }

    private void TriggerRefresh(ProtectionState state)
    {
      ClearUsbDrivesAsync();
    }

    private bool IsRelevantProcessChange(RenteviaCoreState state)
    {
      return state.AsEnum != RenteviaCoreState.CoreState.Running && FileSystemService.IsVolumeMounted;
    }

    private void TriggerRefresh(RenteviaCoreState state)
    {
      ClearUsbDrivesAsync();
    }

    private bool IsRelevantProcessChange(Tuple<RenteviaCoreState, ProtectionState> tuple)
    {
      return tuple.Item1.AsEnum == RenteviaCoreState.CoreState.Running &&
             tuple.Item2 == ProtectionState.Unlocked &&
             !FileSystemService.IsVolumeMounted;
    }

    private void TriggerMountVolumeAsync(Tuple<RenteviaCoreState, ProtectionState> tuple)
    {
      MountVolumeAsync();
    }

    public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
    {
      var invalidatedReasonsToIgnore = new List<FileCacheItemInvalidatedReason>
        {
          FileCacheItemInvalidatedReason.FileCached,
          FileCacheItemInvalidatedReason.FileCacheRemoved,
          FileCacheItemInvalidatedReason.FileChanged,
          FileCacheItemInvalidatedReason.FileEncrypted,
          FileCacheItemInvalidatedReason.FileSaved,
          FileCacheItemInvalidatedReason.DirectoryEncrypted
        };

      // These reasons come from the app's own cache and write activity. Only other changes clear
      // the header caches.
      var ignoreEvent = invalidatedReasonsToIgnore.Contains(args.Reason);
      if (ignoreEvent) return;

      foreach (var path in args.PhysicalPaths)
      {
        Core.EncryptionService.InvalidateHeaderCaches(path);
      }
    }

    public void OnInvalidated()
    {
      Core.EncryptionService.InvalidateHeaderCaches();
    }

    /// <summary>
    /// async void: exceptions from OnSessionEnd are not passed back to callers such as Reset.
    /// </summary>
    private async void ClearUsbDrivesAsync()
    {
      // stop refreshing locations
      DesktopLocationManager.Instance.StopRefreshLocations();

      // unmount
      UnmountVolume();

      // stop foreground services
      await Desktop().OnSessionEnd();
    }

    protected override void OnUserDidChange(UserChangedContext userChangedContext)
    {
      base.OnUserDidChange(userChangedContext);

      // Refreshed only when the user was neither invalidated nor switched.
      if (!userChangedContext.Invalidated && !userChangedContext.Switched)
      {
        RefreshRequiredLocations(Core.CurrentUser);
      }

      FileCache.NotifyInvalidated();
    }

    /// <summary>
    /// Refreshes the required locations based on the current user's settings.
    /// </summary>
    /// <param name="currentUser">The current user</param>
    private void RefreshRequiredLocations(IUser currentUser)
    {
      // Null location sets are passed on as null, and blank entries are removed.
      var requiredLocations = currentUser.RequiredLocations?.Locations.Select(t => t.Value).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
      var whitelistedLocations = currentUser.WhitelistedLocations?.Locations.Select(t => t.Value).Where(x => !string.IsNullOrWhiteSpace(x)).ToList();
      DesktopLocationManager.Instance.RefreshLocations(currentUser.MaxLocations, requiredLocations, whitelistedLocations, true);
    }

    private async void MountVolumeAsync()
    {
      // fire and forget color service initialization, since there is no need to wait
      Task.Factory.StartNew(() => SeComColorService.Init());

      // refresh required locations from user storage
      RefreshRequiredLocations(Core.CurrentUser);

      // refresh locations
      DesktopLocationManager.Instance.StartRefreshLocations();

      // start foreground services
      await Desktop().OnSessionStarted();

      // mount
      MountVolume();

      // handle no locations manually
      if (!DesktopLocationManager.Instance.StoredDesktopLocations.Any())
      {
        Desktop().OnNoLocationDefined();
      }
    }

    public IObservable<Unit> Reset()
    {
      // The steps run in order: session end and unmount, then protection reset, core reset, and
      // settings save. The first step emits no items and completes right away, without waiting for
      // the async session end.
      var observable =
        Observable.Concat(
          Observable.Concat(
            Observable.Concat(
              Observable.Create<Unit>(observer =>
                {
                  ClearUsbDrivesAsync();
                  observer.OnCompleted();
                  return System.Reactive.Disposables.Disposable.Empty;
                }).IgnoreElements(),
              Protection.Reset()),
            Core.Reset()),
          DefaultRenteviaSettings.Instance.Save());

      return observable;
    }

    public void SetPermissions(string path, List<IKeyHolder> permissionKeyHolders, CancellationToken cancellationToken)
    {
      // create adhoc group if needed
      Core.UserManagementService.CreateAdhocGroupForKeyHoldersIfRequired(permissionKeyHolders, cancellationToken);

      // set permission
      FileSystemService.SetPermissions(path, permissionKeyHolders);
    }

    public void EncryptFilename(string path, CancellationToken cancellationToken)
    {
      cancellationToken.ThrowIfCancellationRequested();

      FileSystemService.EncryptFilename(path);
    }

    public void DecryptFilename(string path, CancellationToken cancellationToken)
    {
      cancellationToken.ThrowIfCancellationRequested();

      FileSystemService.DecryptFilename(path);
    }

    /// <summary>
    /// This method finds or creates the mobile location for the desktop location, adds it to the <see cref="DesktopLocationManager"/> and returns it.
    /// It is also verified, that the desktop location and the mobile location represent the same datastore on the cloud.
    /// </summary>
    /// <param name="desktopLocation">The desktop location.</param>
    /// <param name="cts"></param>
    /// <returns></returns>
    /// <exception cref="InvalidOperationException">Active user not available.</exception>
    [NotNull]
    public MobileLocation FindOrCreateMobileLocation([NotNull] IDesktopLocation desktopLocation, CancellationTokenSource cts)
    {
      MobileLocation mobileLocation;
      // A blank or unknown stored id gets a new mobile location of the provider's storage type.
      // Verification below runs for found and new locations alike.
      if (string.IsNullOrWhiteSpace(desktopLocation.MobileLocationId) || !TryFindMobileLocation(desktopLocation.MobileLocationId, out mobileLocation))
      {
        mobileLocation = CreateMobileLocation(desktopLocation.Provider.StorageType, cts);
      }

      VerifyMobileLocation(desktopLocation, mobileLocation, cts.Token);

      // After cancellation the verified id is not stored, so an interrupted link is never
      // persisted.
      if (!cts.IsCancellationRequested)
      {
        desktopLocation.MobileLocationId = mobileLocation.Id;
      }

      return mobileLocation;
    }

    /// <summary>
    /// Verifies the mobile location by looking up one directory, or else a written sign file, of the desktop location in the mobile location.
    /// </summary>
    /// <param name="desktopLocation">The desktop location.</param>
    /// <param name="mobileLocation">The mobile location</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <exception cref="WrongAccountLinkedException"></exception>
    private void VerifyMobileLocation([NotNull] IDesktopLocation desktopLocation, [NotNull] MobileLocation mobileLocation, CancellationToken cancellationToken)
    {
      cancellationToken.ThrowIfCancellationRequested();

      var cacheKey = CacheKey.From(desktopLocation.Path, mobileLocation.Id);
      // A hit means this desktop path and mobile location id were verified within the last two
      // minutes, so the folder lookup, sign file write and polling are all skipped.
      if (MOBILE_LOCATION_SIGN_EXPIRATION_CACHE.Contains(cacheKey)) return;

      // Any existing folder under the writable root can act as the probe, so a sign file is
      // written only when the root has no folders.
      var signPath = Directory.GetFileSystemEntryInfos(desktopLocation.WritableRoot, false).FirstOrDefault(item => item.Type == FileSystemEntryInfo.EntryType.Folder)?.FullPath;

      // write sign to the location storage, when there is no directory to look up
      if (signPath == null)
      {
        var signFileName = string.Format("{0}{1}", Guid.NewGuid().ToString().Truncate(13), ResourceStrings.Lookup(-1056252022));
        signPath = Path.Combine(desktopLocation.WritableRoot, signFileName);
        // CreateNew throws if the name already exists instead of overwriting it, and the file is
        // hidden so it does not show up as a user file in the synced folder.
        using (var fileStream = File.Open(signPath, FileMode.CreateNew, FileSystemRights.Write | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize, FileShare.Read, FileFlags.None, FileAttributes.Hidden))
        {
          fileStream.WriteLine(mobileLocation.Id);
        }
      }

      var timeout = TimeSpan.FromSeconds(20);
      var interval = TimeSpan.FromSeconds(1);

      // look up the item in the mobile location until it is found or the timeout is reached
      var found = Observable.Interval(interval)
                            .TakeUntil(DateTime.Now.Add(timeout))
                            .StartWith(-1L)
                            .Select(tick => TryFileInfoCheck(PathConverterService.ToPhysicalPath(signPath), mobileLocation, cancellationToken))
                            .SkipWhile(result => !result)
                            .FirstOrDefaultAsync()
                            .Wait();

      // Not found in time means the local folder syncs to a different cloud account than the
      // mobile location. The stored link is dropped so the next call creates a fresh mobile
      // location.
      if (!found)
      {
        desktopLocation.MobileLocationId = mobileLocation.Id;
        DeleteMobileLocationForDesktopLocation(desktopLocation);
        throw new WrongAccountLinkedException(GetDisplayName(desktopLocation.Provider.StorageType));
      }

      // Cached only after success, so a failed check is retried in full on the next call.
      MOBILE_LOCATION_SIGN_EXPIRATION_CACHE.AddOrUpdate(cacheKey);
    }

    /// <summary>
    /// Returns the mobile location associated with the given file path. If the file id points to multiple mobile locations, null will be returned.
    /// </summary>
    /// <param name="paths">The paths.</param>
    /// <param name="cts">The CancellationToken checks if Async call already cancelled</param>
    /// <returns>
    /// The mobile location associated with the given file path or null if the path points to multiple mobile locations.
    /// </returns>
    /// <exception cref="InvalidOperationException">
    /// No active user available
    /// or
    /// operation for location {0} is not supported
    /// </exception>
    [NotNull]
    public MobileLocation MobileLocationForPaths(CancellationTokenSource cts, [NotNull] params IPathDescriptor[] paths)
    {
      MobileLocation mobileLocation = null;

      foreach (var path in paths)
      {
        var location = DesktopLocationManager.Instance.GetDesktopLocationForPath(path, true);

        var newMobileLocation = FindOrCreateMobileLocation(location, cts);

        // Every path must resolve to the same mobile location, because one share covers one
        // account.
        if (mobileLocation != null && !newMobileLocation.Equals(mobileLocation))
        {
          Log.PublicLink.Error("Share files located on more than one location (location 1: {0}, location 2: {1})", newMobileLocation.DisplayName, mobileLocation.DisplayName);
          throw new ArgumentException("All files must be located on the same location");
        }

        mobileLocation = newMobileLocation;
      }

      // Reached only with an empty paths array, since every loop pass either sets the location or
      // throws.
      if (mobileLocation == null)
      {
        throw new NoAccountLinkedException();
      }

      return mobileLocation;
    }

    private bool TryFileInfoCheck([NotNull] PathDescriptor path, [NotNull] MobileLocation mobileLocation, CancellationToken cancellationToken)
    {
      try
      {
        ResolveInMobileLocation(path, mobileLocation, cancellationToken);
        return true;
      }
      catch (Fenvivia.Common.Http.Exceptions.ResourceNotFoundException)
      {
        return false;
      }
    }

    /// <summary>
    /// Returns the mobile location file associated with the given plain file path and checks if rename is required.
    /// </summary>
    /// <param name="path">The file or directory path.</param>
    /// <param name="cts">The CancellationToken checks if Async call already cancelled</param>
    /// <returns>The mobile location file associated with the given file path.</returns>
    /// <exception cref="InvalidOperationException">
    /// No active user available
    /// </exception>
    /// <exception cref="ArgumentException">All files must be located on the same location</exception>
    [NotNull]
    public string MobileLocationItemForPath(PathDescriptor path, CancellationTokenSource cts)
    {
      var mobileLocation = MobileLocationForPaths(cts, path);

      return ResolveInMobileLocation(path, mobileLocation, cts.Token);
    }

    /// <summary>
    /// Resolves the item of the mobile location for the given path of a desktop location.
    /// </summary>
    /// <param name="path">The path.</param>
    /// <param name="mobileLocation">The mobile location.</param>
    /// <param name="cancellationToken">The cancellation token.</param>
    /// <returns></returns>
    [NotNull]
    private string ResolveInMobileLocation([NotNull] PathDescriptor path, [NotNull] MobileLocation mobileLocation, CancellationToken cancellationToken)
    {
      var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationForPath(path, true);
      var provider = desktopLocation.Provider;
      var relativePath = desktopLocation.GetRelativePath(path.Physical.Absolute);
      // A provider that reports a storage id for the item is looked up by that id. Otherwise the
      // relative path is used. A null provider falls back to the path lookup.
      var storageId = provider?.GetStorageId(relativePath);
      if (storageId != null)
      {
        return mobileLocation.GetItemForStorageId(storageId, cancellationToken);
      }

      return mobileLocation.GetItemForPath(relativePath, cancellationToken);
    }

    /// <summary>
    /// Returns the FileInfo for the encrypted public link.
    /// </summary>
    /// <param name="virtualPath">Path to the selected item in the virtual drive.</param>
    /// <param name="mobileLocation">Mobile Location</param>
    /// <param name="cts">Cancellation token</param>
    /// <returns></returns>
    /// <exception cref="ShareSecurePublicLinkNotSupportedException">The secure public link feature is not supported for {0}. Please talk to your administrator.</exception>
    [NotNull]
    public FileInfo PublicLinkFileInfoForFile(string virtualPath, [NotNull] MobileLocation mobileLocation, [NotNull] CancellationTokenSource cts)
    {
      var physicalItem = FileSystemService.GetPlainPath(virtualPath);
      var location = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalItem);
      var provider = location.Provider;
      if (provider == null || !provider.ShareSecurePublicLinkSupported)
      {
        throw new ShareSecurePublicLinkNotSupportedException(location.Name, location.IsProvider);
      }

      // get file key, filenames and encrypted file size
      IAesKey key;
      string filename;
      string encryptedFilename;
      bool hasEncryptedFilename;
      long encryptedFileSize;
      // The item is opened with write rights as well as read, so it fails if another process has
      // the file open without allowing writes.
      using (var secItem = SecItem.Get(physicalItem, FileMode.OpenExisting, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize, FileShare.Read, FileFlags.None, FileAttributes.Normal, Core))
      {
        key = secItem.Header.FileKey;
        filename = secItem.GetVirtualFilename();
        encryptedFilename = secItem.Filename;
        hasEncryptedFilename = secItem.HasEncryptedFilename;
        var encryptedFileInfo = File.GetFileSystemEntryInfo(secItem.FullPath);
        // The stored file includes the encryption header overhead, so subtracting it gives the
        // size of the encrypted content alone. For example, a 10,000 byte file with 1,024 bytes of
        // overhead gives 8,976.
        encryptedFileSize = encryptedFileInfo.FileSize - secItem.Header.GetOverhead();
      }
      cts.Token.ThrowIfCancellationRequested();

      // get item and link
      string itemPath;
      string publicLink;
      FileInfo fileInfos;
      try
      {
        itemPath = MobileLocationItemForPath(PathConverterService.ToPhysicalPath(physicalItem), cts);
        publicLink = mobileLocation.GetPublicLink(itemPath, cts.Token);
        fileInfos = new FileInfo(filename, encryptedFilename, hasEncryptedFilename, itemPath, publicLink, key, encryptedFileSize);
      }
      catch (Fenvivia.Common.Storage.Exceptions.SharingForbiddenException)
      {
        // Rethrown with a message that names the account, so the user sees where sharing was
        // turned off.
        throw new Fenvivia.Common.Storage.Exceptions.SharingForbiddenException(string.Format(SecStrings.MSG_SharingHasBeenDisabledForThisAccount, mobileLocation.DisplayName));
      }

      return fileInfos;
    }

    /// <summary>
    /// Shares the secure public link asynchronously.
    /// </summary>
    /// <param name="fileInfos">The file infos.</param>
    /// <param name="mobileLocation">The mobile location.</param>
    /// <param name="cancellationToken">Cancellation token.</param>
    public void ShareSecurePublicLink(List<FileInfo> fileInfos, [NotNull] MobileLocation mobileLocation, CancellationToken cancellationToken = default(CancellationToken))
    {
      // A key server failure is only logged. Sharing goes on and the delegate receives a null
      // authorization code.
      string authorizationCode = null;
      try
      {
        authorizationCode = Core.UserManagementService.KeyServer.GetAuthorizationCode(cancellationToken);
      }
      catch (KeyServerException e)
      {
        Log.PublicLink.Warn("Failed to get authorizationCode");
        Log.PublicLink.Warn(e);
      }

      var storageAccountId = mobileLocation.Operator.GetAccountInfo(cancellationToken).Id;
      var shareableData = new ShareableData(fileInfos, storageAccountId, mobileLocation.StorageType, Core.CurrentUser.Id);

      // fileInfos may be null here, and the count is then logged as 0.
      Log.PublicLink.Info("Shareable data: {0} item(s)", fileInfos?.Count ?? 0);

      Desktop().OnSharePublicLink(shareableData, authorizationCode);
    }

    /// <summary>
    /// Mounts the volume.
    /// </summary>
    public void MountVolume()
    {
      // The delegate decides after each failure whether to try again, so this loop only ends on
      // success or when the recovery context says not to retry.
      bool retry;
      do
      {
        try
        {
          FileSystemService.MountVolume();
        }
        catch (Exception e)
        {
          Log.Volume.Error(e);

          var context = RequestMountingFailureRecovery(e, Desktop());
          retry = context.ShouldRetry;
          continue;
        }

        break;
      } while (retry);
    }

    /// <summary>
    /// Unmounts the volume.
    /// </summary>
    public void UnmountVolume()
    {
      // Returns early when nothing is mounted, so callers can end a session at any time without
      // unmount failure prompts.
      if (!FileSystemService.IsVolumeMounted)
      {
        return;
      }

      bool retry;
      do
      {
        try
        {
          FileSystemService.UnmountVolume();
        }
        catch (Exception e)
        {
          Log.Volume.Error(e);

          var context = RequestUnmounFailureRecovery(e, Desktop());
          retry = context.ShouldRetry;
          continue;
        }

        break;
      }
      while (retry);
    }

    private MountingFailureRecoveryContext RequestMountingFailureRecovery(Exception e, IRenteviaDesktopDelegate renteviaDesktopDelegate)
    {
      MountingFailureRecoveryContext context = null;
      // Blocks the calling thread until the delegate calls back. If the callback never runs, this
      // waits forever.
      var recoveryFinishedResetEvent = new ManualResetEvent(false);
      renteviaDesktopDelegate.OnMountFailed(e, (recoveryContext) =>
      {
        context = recoveryContext;
        recoveryFinishedResetEvent.Set();
      });
      recoveryFinishedResetEvent.WaitOne();
      return context;
    }

    /// <summary>
    /// Uses Desktop() rather than the passed delegate. Both refer to the same Delegate in the shown
    /// calls.
    /// </summary>
    private MountingFailureRecoveryContext RequestUnmounFailureRecovery(Exception e, IRenteviaDesktopDelegate renteviaDesktopDelegate)
    {
      MountingFailureRecoveryContext context = null;
      var recoveryFinishedResetEvent = new ManualResetEvent(false);
      Desktop().OnUnmountVolumeFailed(e, (recoveryContext) =>
      {
        context = recoveryContext;
        recoveryFinishedResetEvent.Set();
      });
      recoveryFinishedResetEvent.WaitOne();
      return context;
    }

    /// <summary>
    /// Deletes the mobile location with all of it's children for the given desktop location.
    /// </summary>
    /// <param name="location">The desktop location.</param>
    /// <exception cref="System.InvalidOperationException">Active user not available</exception>
    public void DeleteMobileLocationForDesktopLocation(IDesktopLocation location)
    {
      // The cache entry is removed before the id is deleted, because the key is built from that
      // id.
      MOBILE_LOCATION_SIGN_EXPIRATION_CACHE.Remove(CacheKey.From(location.Path, location.MobileLocationId));
      DeleteMobileLocation(location.MobileLocationId);

      // reset Handle for child desktop locations delete
      DesktopLocationManager.Instance.StoredDesktopLocations.Where(t => t.Path.StartsWith(location.Path)).ToList().ForEach(mlp => mlp.ResetHandle());
    }
  }
}
