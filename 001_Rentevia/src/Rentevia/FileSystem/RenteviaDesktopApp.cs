/*
 * Mounts and unmounts the desktop file-system volume as the core session and protection states
 * change, and maps desktop locations to mobile locations. Three state subscriptions in the
 * constructor drive the session: core in Session with protection Released while unmounted starts
 * it (refresh locations, mount), while leaving Session or becoming Protected while mounted ends
 * it. Location-manager events are filtered and passed to the delegate as remount or
 * missing-location notices. A mobile location is accepted for a desktop location only after a
 * hidden validator file written locally is found through the mobile location, and each success is
 * cached for two minutes. Public-link file info and share data are built on top of that mapping,
 * and encryption header caches are cleared when the file cache reports invalidations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using Dokan;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Cache;
using Rentevia.Core.IO;
using Rentevia.Core.Location;
using Rentevia.Core.Shareable;
using Rentevia.Core.States.Core;
using Rentevia.Core.States.Protection;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Domain.Json;
using Rentevia.Desktop;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.Locations;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Location;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using FileInfo = Rentevia.Core.Shareable.FileInfo;
using Path = Fenvivia.Common.IO.Path;
using Fenvivia.Common.Cryptography;
using Rentevia.Core.UserManagement;
using Fenvivia.Common.Storage.Exceptions;

namespace Rentevia.FileSystem
{
    public class RenteviaDesktopApp : AbstractLocationService, IFileCacheDelegate
    {
        /// <summary>
        /// Casts the base delegate; the constructor always passes an IRenteviaDesktopDelegate, so
        /// the cast holds for instances built here.
        /// </summary>
        private new IRenteviaDesktopDelegate Delegate => (IRenteviaDesktopDelegate)base.Delegate;

        /// <summary>
        /// Static, so validation results are shared by every instance; entries expire after two
        /// minutes, after which the same path/mobile-id pair is validated again.
        /// </summary>
        private static readonly KeyCache WriteValidationCache = CacheFactory.CreateKeyCache(new CacheConfiguration { ExpirationTime = TimeSpan.FromMinutes(2) });

        public IFileSystemService FileSystemService { get; private set; }
        public IPathConverterService PathConverterService { get; private set; }

        public RenteviaDesktopApp(RenteviaCore core, IRenteviaDesktopDelegate @delegate, LifecycleService lifecycleService, ProtectionService protectionService, IRenteviaCoreDelegateRouter coreDelegate)
            : base(core, @delegate, lifecycleService, protectionService, coreDelegate)
        {
            FileSystemService = new FileSystemService(core, @delegate);
            // PathConverterService takes FileSystemService, so the two must be created in this
            // order.
            PathConverterService = new PathConverterService(FileSystemService, DefaultRenteviaSettings.Instance.VolumeSettings);

            // Registers this instance so the file cache calls OnItemInvalidated and OnInvalidated.
            FileCache.RegisterDelegate(this);

            // The manager must be initialised before its Instance is used for the event
            // subscriptions below.
            DesktopLocationManager.Init(DefaultRenteviaSettings.Instance, DaoFactory.MobileLocationDao, this.PathConverterService);

            // Change events pass only while the latest core state is Session (WithLatestFrom drops
            // events that arrive before Core.State first emits), when something was actually added
            // or removed, when there is no error or only NoAccountLinkedException, and while the
            // volume is mounted. Throttle turns a burst into one notice carrying the last event,
            // sent two seconds after the burst ends.
            IObservable<LocationChangedEventArgs> locationChanged = Observable.FromEventPattern<LocationChangedEventArgs>(DesktopLocationManager.Instance, nameof(DesktopLocationManager.LocationChanged))
                .WithLatestFrom(Core.State, (e, state) => new { State = state, EventArgs = e.EventArgs })
                .Where(d => d.State.AsEnum == RenteviaCoreState.CoreState.Session)
                .Select(d => d.EventArgs)
                .Where(e => e.OldLocations.Any() || e.NewLocations.Any())
                .Where(e => e.Error == null || e.Error is NoAccountLinkedException)
                .Where(NeedsNotification)
                .Throttle(TimeSpan.FromSeconds(2));

            // Subscriptions go into the base Disposable so they end with the service.
            Disposable.Add(locationChanged.Subscribe(@delegate.OnRemountRequired));

            // Missing-location events are forwarded only while the core is in Session, with no
            // other filtering or throttling.
            IObservable<LocationMissingEventArgs> locationMissing = Observable.FromEventPattern<LocationMissingEventArgs>(DesktopLocationManager.Instance, nameof(DesktopLocationManager.LocationMissing))
                .WithLatestFrom(Core.State, (e, state) => new { State = state, EventArgs = e.EventArgs })
                .Where(e => e.State.AsEnum == RenteviaCoreState.CoreState.Session)
                .Select(e => e.EventArgs);

            Disposable.Add(locationMissing.Subscribe(@delegate.OnLocationMissing));

            IObservable<ProtectionState> protectionStateObservable = Protection.State;
            IObservable<RenteviaCoreState> coreStateObservable = Core.State;

            // Protection becoming Protected while the volume is mounted ends the session;
            // ObserveOn moves the work, which can block on delegate retry prompts, off the
            // emitting thread.
            Disposable.Add(protectionStateObservable.Where(NeedsAttentionCoreState).ObserveOn(TaskPoolScheduler.Default).Subscribe(OnProtectionStateChanged));
            // The core leaving Session while mounted also ends the session.
            Disposable.Add(coreStateObservable.Where(NeedsAttentionCoreState).ObserveOn(TaskPoolScheduler.Default).Subscribe(OnCoreStateChanged));
            // CombineLatest emits only after both streams have produced a value; e.g. core Session
            // plus protection Released with the volume unmounted starts the session and mounts.
            Disposable.Add(coreStateObservable.CombineLatest(protectionStateObservable, Tuple.Create).Where(NeedsAttentionState).ObserveOn(TaskPoolScheduler.Default).Subscribe(OnStateChanged));
        }

        public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
        {
            // Invalidations for these reasons return early and leave header caches untouched; any
            // other reason clears the header cache of each physical path in the event.
            var ignoredReasons = new[]
            {
                FileCacheItemInvalidatedReason.AttributesChanged,
                FileCacheItemInvalidatedReason.FileFlushed,
                FileCacheItemInvalidatedReason.FileLengthChanged,
                FileCacheItemInvalidatedReason.ItemCopied,
                FileCacheItemInvalidatedReason.ItemCreated,
                FileCacheItemInvalidatedReason.TimesChanged
            };

            if(ignoredReasons.Contains(args.Reason))
            {
                return;
            }

            foreach(string physicalPath in args.PhysicalPaths)
            {
                Core.EncryptionService.InvalidateHeaderCaches(physicalPath);
            }
        }

        public void OnInvalidated()
        {
            // Clears all cached headers rather than per path.
            Core.EncryptionService.InvalidateHeaderCaches();
        }

        /// <summary>
        /// async void, so callers such as OnStateChanged return at the first await and cannot
        /// observe later failures. Steps run in order: apply user location limits, start
        /// refreshing, await the delegate, mount, then prompt when no desktop location is stored.
        /// </summary>
        private async void 
        OnSessionStarted()
        {
            // Trigger Dokan init to avoid NullReferenceExceptions in a background thread.
            Task.Factory.StartNew(() => Dokan.Dokan.IsFileSystemRunning(string.Empty));

            OnUserDidChange(Core.CurrentUser);

            DesktopLocationManager.Instance.StartRefreshLocations();

            await Delegate.OnSessionStarted();

            MountVolume();

            if(!DesktopLocationManager.Instance.StoredDesktopLocations.Any())
            {
                Delegate.OnNoLocationDefined();
            }
        }

        /// <summary>
        /// The per-user location refresh runs only when the context is neither invalidated nor
        /// switched, while the file cache is notified in every case.
        /// </summary>
        protected override void OnUserDidChange(UserChangedContext userChangedContext)
        {
            base.OnUserDidChange(userChangedContext);

            if(!userChangedContext.Invalidated && !userChangedContext.Switched)
            {
                OnUserDidChange(Core.CurrentUser);
            }

            FileCache.NotifyInvalidated();
        }

        private void OnUserDidChange(IUser userChangedContext)
        {
            // Each list holds the supported storage types of the user's entries and is null when
            // the corresponding location set is null; both are passed to the location manager with
            // the user's maximum location count.
            var deniedLocations = userChangedContext.RequiredLocations?.Locations.Select(entry => entry.StorageType)?.Where(StorageTypeExtensions.IsSupported)?.ToList();
            var allowedLocations = userChangedContext.WhitelistedLocations?.Locations.Select(entry => entry.StorageType)?.Where(StorageTypeExtensions.IsSupported)?.ToList();
            DesktopLocationManager.Instance.RefreshLocations(userChangedContext.MaxLocations, deniedLocations, allowedLocations, true);
        }

        private async void
        OnSessionEnd()
        {
            // Refreshing stops before unmounting, and the delegate is told only after
            // UnmountVolume returns, which can include blocking retry prompts.
            DesktopLocationManager.Instance.StopRefreshLocations();
            UnmountVolume();
            await Delegate.OnSessionEnd();
        }

        /// <summary>
        /// Nothing runs until subscribed; Create then starts OnSessionEnd and completes without
        /// values, and Concat runs the protection reset, core reset and settings save one after
        /// another. OnSessionEnd is async void, so its awaited delegate call may still be pending
        /// when Protection.Reset starts.
        /// </summary>
        public IObservable<Unit> Reset()
        {
            return  Observable.Create<Unit>(observer =>
            {
                OnSessionEnd();
                observer.OnCompleted();
                return System.Reactive.Disposables.Disposable.Empty;
            }).IgnoreElements().Concat(
                Protection.Reset()).Concat(
                Core.Reset()).Concat(
                DefaultRenteviaSettings.Instance.Save());
        }

        public void SetPermissions(string path, List<IKeyHolder> permissionKeyHolders, CancellationToken cancellationToken)
        {
            // The ad-hoc group is created, when required, before permissions are written for those
            // key holders.
            Core.UserManagementService.CreateAdhocGroupForKeyHoldersIfRequired(permissionKeyHolders, cancellationToken);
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
        /// Reuses the stored mobile location id when it is set and found, otherwise creates a new
        /// mobile location for the provider's storage type. Validation throws
        /// WrongAccountLinkedException on mismatch, so the id is written back only after validation
        /// passes and only if not cancelled.
        /// </summary>
        public MobileLocation FindOrCreateMobileLocation(IDesktopLocation desktopLocation, CancellationTokenSource cts)
        {
            if(string.IsNullOrWhiteSpace(desktopLocation.MobileLocationId) || !this.TryFindMobileLocation(desktopLocation.MobileLocationId, out MobileLocation mobileLocation))
            {
                mobileLocation = this.CreateMobileLocation(desktopLocation.Provider.StorageType, cts);    
            }

            ValidateAndCreateLocationWriteValidator(desktopLocation, mobileLocation, cts.Token);

            if(!cts.IsCancellationRequested)
            {
                desktopLocation.MobileLocationId = mobileLocation.Id;
            }

            return mobileLocation;
        }

        private void 
        ValidateAndCreateLocationWriteValidator(IDesktopLocation desktopLocation, MobileLocation mobileLocation, CancellationToken ct)
        {
            ct.ThrowIfCancellationRequested();

            // Keyed by desktop path and mobile location id; a cache hit skips all file I/O and
            // polling.
            var cacheKey = CacheKey.From(desktopLocation.Path, mobileLocation.Id);
            if(WriteValidationCache.Contains(cacheKey))
            {
                return;
            }

            // An existing validator in the writable root is reused; otherwise a new one is created
            // there.
            var validatorPath = Directory.GetFileSystemEntryInfos(desktopLocation.WritableRoot, false).FirstOrDefault(f => f.Filename.EndsWith("-rentevia-validator7"))?.FullPath;
            if(validatorPath == null)
            {
                // CreateNew fails if the file already exists, and the file is written hidden with
                // the mobile location id as plain text.
                var filename = $"{Guid.NewGuid().ToString().Truncate(13)}-rentevia-validator7";
                validatorPath = Path.Combine(desktopLocation.WritableRoot, filename);

                // unencrypted uuid for location validation
                using(var validator = File.Open(validatorPath, FileMode.CreateNew, FileSystemRights.Write, FileShare.Read, FileFlags.None, FileAttributes.Hidden))
                {
                    validator.WriteLine(mobileLocation.Id);
                }
            }

            var timeout = TimeSpan.FromSeconds(20);
            // StartWith makes the first check immediately, then one per second until the absolute
            // 20-second deadline; SkipWhile plus FirstOrDefaultAsync yields the first true, or
            // false when the deadline passes without one. Wait blocks the calling thread, e.g. a
            // file found on the third check returns true after about two seconds.
            var hasConietOnMobileLocation = Observable
                .Interval(TimeSpan.FromSeconds(1))
                .TakeUntil(DateTime.Now.Add(timeout))
                .StartWith(-1)
                .Select(_ => HasMobileLocationItemForPath(PathConverterService.ToPhysicalPath(validatorPath), mobileLocation, ct)) 
                .SkipWhile(exists => !exists)
                .FirstOrDefaultAsync().Wait();
            // On failure the desktop link and the mobile location are deleted and nothing is
            // cached, so the next attempt validates from scratch.
            if(!hasConietOnMobileLocation)
            {
                DeleteMobileLocationForDesktopLocation(desktopLocation);
                DeleteMobileLocation(mobileLocation.Id);
                throw new WrongAccountLinkedException(GetDisplayName(desktopLocation.Provider.StorageType));
            }
            
            WriteValidationCache.AddOrUpdate(cacheKey);
        }

        /// <summary>
        /// Each path is resolved, and its mobile location found or created and validated; all paths
        /// must map to the same mobile location. No paths at all leaves location null and raises
        /// NoAccountLinkedException.
        /// </summary>
        public MobileLocation MobileLocationForPaths(CancellationTokenSource cts, params IPathDescriptor[] paths)
        {
            MobileLocation location = null;

            foreach(var path in paths)
            {
                var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationForPath(path, true);

                var anotherLocation = FindOrCreateMobileLocation(desktopLocation, cts);

                // Two paths in different mobile locations are logged and rejected with
                // ArgumentException.
                if(location != null && !Equals(anotherLocation, location))
                {
                    Log.PublicLink.Error("Different mobile locations for path {0} and another path in {1}", anotherLocation.DisplayName, location.DisplayName);
                    throw new ArgumentException("All paths must belong to the same location.");
                }

                location = anotherLocation;
            }

            if(location == null)
            {
                throw new NoAccountLinkedException();
            }

            return location;
        }

        /// <summary>
        /// Only ResourceNotFoundException counts as absence; other exceptions propagate out of the
        /// validator polling.
        /// </summary>
        private bool HasMobileLocationItemForPath(PathDescriptor p, MobileLocation l, CancellationToken t)
        {
            try
            {
                MobileLocationItemForPath(p, l, t);
                return true;
            }
            catch(ResourceNotFoundException)
            {
                return false;
            }
        }

        public string MobileLocationItemForPath(PathDescriptor path, CancellationTokenSource cts)
        {
            var location = this.MobileLocationForPaths(cts, path);
            return this.MobileLocationItemForPath(path, location, cts.Token);
        }

        /// <summary>
        /// The provider's storage id is preferred; lookup by relative path is used when the
        /// provider is null or returns no id.
        /// </summary>
        private string MobileLocationItemForPath(PathDescriptor p, MobileLocation l, CancellationToken t)
        {
            var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationForPath(p, true);

            var provider = desktopLocation.Provider;
            var relativePath = desktopLocation.GetRelativePath(p.Physical.Absolute);
            var storageId = provider?.GetStorageId(relativePath);

            if(storageId != null)
            {
                return l.GetItemForStorageId(storageId, t);
            }
            else
            {
                return l.GetItemForPath(relativePath, t);
            }
        }

        public FileInfo PublicLinkFileInfoForFile(string virtualPath, MobileLocation mobileLocation, CancellationTokenSource cts)
        {
            // Converts the virtual path to a plain path and requires a valid desktop location
            // whose provider supports secure public links.
            var absolutePath = FileSystemService.GetPlainPath(virtualPath);

            var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(absolutePath);
            var provider = desktopLocation.Provider;

            if(provider == null || !provider.ShareSecurePublicLinkSupported)
            {
                throw new ShareSecurePublicLinkNotSupportedException(desktopLocation.DisplayName, desktopLocation.IsProvider);
            }

            IAesKey fileKey;
            string virtualFilename;
            string physicalFilename;
            bool hasEncryptedFilename;
            long fileSize;
            // The item is read and disposed before any network call; e.g. a 10,000-byte file with
            // a 512-byte header overhead reports a size of 9,488.
            using(var item = SecItem.Get(absolutePath, FileMode.Open, FileSystemRights.ReadWrite, FileShare.Read, FileFlags.None, FileAttributes.Normal, Core))
            {
                fileKey = item.Header.FileKey;
                virtualFilename = item.GetVirtualFilename();
                physicalFilename = item.Filename;
                hasEncryptedFilename = item.HasEncryptedFilename;
                fileSize = File.GetFileSystemEntryInfo(item.FullPath).FileSize - item.Header.GetOverhead();
            }

            cts.Token.ThrowIfCancellationRequested();

            try
            {
                var l = this.MobileLocationItemForPath(this.PathConverterService.ToPhysicalPath(absolutePath), cts);
                var link = mobileLocation.GetPublicLink(l, cts.Token);
                return new FileInfo(virtualFilename, physicalFilename, hasEncryptedFilename, l, link, fileKey, fileSize);
            }
            catch (SharingForbiddenException)
            {
                // Replaced by a new exception carrying the localized message with the mobile
                // location's display name; the original is not attached.
                throw new SharingForbiddenException(
                    string.Format(SecStrings.MSG_SharingHasBeenDisabledForThisAccount, mobileLocation.DisplayName));
            }
        }

        public void ShareSecurePublicLink(List<FileInfo> fileInfos, MobileLocation mobileLocation, CancellationToken cancellationToken = default)
        {
            // A failed auth code request is only logged; sharing goes on with a null auth code.
            string authCode = null;
            try
            {
                authCode = Core.UserManagementService.KeyServer.GetAuthorizationCode(cancellationToken);
            }
            catch(KeyServerException e)
            {
                Log.PublicLink.Warn("Could not get authCode - user will have to login on webinterface to get group access.");
                Log.PublicLink.Warn(e);
            }

            // The account id lookup is not caught, so its failures reach the caller.
            string accountId = mobileLocation.Operator.GetAccountInfo(cancellationToken).Id;

            var data = new ShareableData(fileInfos, accountId, mobileLocation.StorageType, Core.CurrentUser.Id);
            // Logs only the file count and storage type, not file details.
            Log.PublicLink.InfoWithData("Publish data for Share Secure Link:", new { FileCount = fileInfos?.Count ?? 0, mobileLocation.StorageType });

            Delegate.OnSharePublicLink(data, authCode);
        }

        /// <summary>
        /// Each failure is logged and the delegate decides whether to retry; the loop repeats until
        /// mounting succeeds or the returned context says not to retry.
        /// </summary>
        public void MountVolume()
        {
            var retry = false;
            do
            {
                retry = false;
                try
                {
                    FileSystemService.MountVolume();
                }
                catch(Exception e)
                {
                    Log.Volume.Error(e);
                    retry = RetryMounting(e).ShouldRetry;
                }
            } while(retry);
        }

        public void UnmountVolume()
        {
            // Does nothing when no volume is mounted; otherwise retries like MountVolume.
            if(!FileSystemService.IsVolumeMounted)
            {
                return;
            }

            var retry = false;
            do
            {
                retry = false;
                try
                {
                    FileSystemService.UnmountVolume();
                }
                catch(Exception e)
                {
                    Log.Volume.Error(e);
                    retry = RetryUnmounting(e).ShouldRetry;
                }
            } while(retry);
        }

        /// <summary>
        /// Turns the delegate's callback into a synchronous answer by blocking on the event until
        /// the callback runs; if the delegate never calls back, this thread waits indefinitely.
        /// </summary>
        private MountingFailureRecoveryContext RetryMounting(Exception exception)
        {
            MountingFailureRecoveryContext result = null;

            var manualResetEvent = new ManualResetEvent(false);

            Delegate.OnMountFailed(exception, context =>
            {
                result = context;
                manualResetEvent.Set();
            });

            manualResetEvent.WaitOne();

            return result;
        }

        /// <summary>
        /// Same blocking pattern as RetryMounting, for unmount failures.
        /// </summary>
        private MountingFailureRecoveryContext RetryUnmounting(Exception exception)
        {
            MountingFailureRecoveryContext result = null;

            var manualResetEvent = new ManualResetEvent(false);

            Delegate.OnUnmountVolumeFailed(exception, context =>
            {
                result = context;
                manualResetEvent.Set();
            });

            manualResetEvent.WaitOne();

            return result;
        }

        public void DeleteMobileLocationForDesktopLocation(IDesktopLocation location)
        {
            // The cached validation is dropped first so a later use of this path validates again;
            // every stored desktop location sharing the mobile id is then unlinked.
            WriteValidationCache.Remove(CacheKey.From(location.Path, location.MobileLocationId));

            DeleteMobileLocation(location.MobileLocationId);
            
            DesktopLocationManager.Instance.StoredDesktopLocations.Where(l => l.MobileLocationId == location.MobileLocationId).ToList().ForEach(l => l.Unlink());
        }

        private bool NeedsNotification(LocationChangedEventArgs arguments)
        {
            // Ignores the event arguments; notices pass only while the volume is mounted.
            return FileSystemService.IsVolumeMounted;
        }

        /// <summary>
        /// Overload for protection states: true only for Protected while mounted.
        /// </summary>
        private bool NeedsAttentionCoreState(ProtectionState state)
        {
            return state == ProtectionState.Protected && FileSystemService.IsVolumeMounted;
        }

        private void OnProtectionStateChanged(ProtectionState state)
        {
            OnSessionEnd();
        }

        private bool NeedsAttentionCoreState(RenteviaCoreState state)
        {
            // True for any core state other than Session while mounted.
            return state.AsEnum != RenteviaCoreState.CoreState.Session && FileSystemService.IsVolumeMounted;
        }

        private void OnCoreStateChanged(RenteviaCoreState state)
        {
            OnSessionEnd();
        }

        private bool NeedsAttentionState(Tuple<RenteviaCoreState, ProtectionState> state)
        {
            // Requiring the volume to be unmounted keeps repeated Session/Released emissions from
            // starting the session again while it is mounted.
            return state.Item1.AsEnum == RenteviaCoreState.CoreState.Session && state.Item2 == ProtectionState.Released && !FileSystemService.IsVolumeMounted;
        }

        private void OnStateChanged(Tuple<RenteviaCoreState, ProtectionState> state)
        {
            OnSessionStarted();
        }
    }
}
