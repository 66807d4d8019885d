/*
 * Manages the secured volume and the user's desktop storage locations for one session, and links
 * each desktop location to a mobile (cloud) location so files can be shared by public link. The
 * constructor wires reactive subscriptions: core and protection state changes start a session
 * (refresh locations, mount, daily status timer) or stop it (unmount, stop refresh, timer and
 * event handler), while location change and missing events are passed to the desktop delegate. A
 * desktop location is linked by writing a hidden link file into its writable root and polling the
 * mobile location until that file appears, with successful links remembered for two minutes in a
 * static cache. Public link sharing resolves a file's mobile item, reads its encryption header and
 * hands a ShareableData payload to the delegate. Mount and unmount failures block the calling
 * thread until the delegate's dialog callback says whether to retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Location;
using Rentevia.Core.Shareable;
using Rentevia.Core.States.Core;
using Rentevia.Core.States.Protection;
using Rentevia.Core.UserManagement;
using Rentevia.Core.UserManagement.Domain;
using Rentevia.Core.UserManagement.Domain.Json;
using Rentevia.Desktop;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.BCApp;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;
using KeyCache = Fenvivia.Common.Cache.KeyCache;
using FileInfo = Rentevia.Core.Shareable.FileInfo;
using MobileLocation = Rentevia.Core.Location.MobileLocation;
using ResourceNotFoundException = Fenvivia.Common.Http.Exceptions.ResourceNotFoundException;

namespace Rentevia.FileSystem
{
    public class LocationService : AbstractLocationService, IFileCacheDelegate
    {
        private readonly IFileSystemService _fileSystemService = ServicesHolder.FileSystemService;
        private readonly IPathConverterService _pathConverterService = ServicesHolder.PathConverterService;
        private readonly IUserManagementService _userManagementService = ServicesHolder.UserManagementService;
        private readonly IEncryptionService _encryptionService = ServicesHolder.EncryptionService;

        private readonly RenteviaCore _core;
        /// <summary>
        /// Built with a one-day interval; started with UpdateAllLocationStatus when a session
        /// starts and stopped in StopDesktopLocations.
        /// </summary>
        private readonly Repeat _timer = new Repeat(TimeSpan.FromDays(1));

        public LocationService(RenteviaCore core, IRenteviaDesktopDelegate @delegate, IRenteviaCoreDelegateRouter coreDelegate)
                : base(@delegate, coreDelegate)
        {
            _core = core;
            // Registers this instance with FileCache as its IFileCacheDelegate, which is how
            // OnItemInvalidated and OnInvalidated are reached.
            FileCache.RegisterDelegate(this);
            // Init comes before the subscriptions below, which read
            // DesktopLocationManager.Instance.
            DesktopLocationManager.Init(DefaultRenteviaSettings.Instance, DaoFactory.MobileLocationDao, _pathConverterService);

            // Pairs each event with the latest core state and keeps it only while the core is not
            // in Session. The event must be Updated or Disabled, must not come from an offline
            // mobile location (a non-mobile location gives null, which passes), and the volume
            // must be mounted. Throttle then forwards only the last event after two quiet seconds,
            // so a burst becomes one remount request.
            var locationChangedObservable = Observable
                .FromEventPattern<LocationChangedEventArgs>(DesktopLocationManager.Instance, nameof(DesktopLocationManager.LocationChanged))
                .WithLatestFrom(LifecycleService.CoreState, (a, b) => (b, a.EventArgs))
                .Where(a => a.b.AsEnum != RenteviaCoreState.CoreState.Session)
                .Select(a => a.Item2)
                .Where(a => a.Verb == LocationChangedVerb.Updated || a.Verb == LocationChangedVerb.Disabled)
                .Where(a => (a.Location as IMobileLocation)?.ConnectionType != ConnectionType.Offline)
                .Where(IsMounted)
                .Throttle(TimeSpan.FromSeconds(2));

            Disposable.Add(locationChangedObservable.Subscribe(@delegate.OnRemountRequired));

            // Location missing events are forwarded only while the core state is not Session;
            // events raised before CoreState has emitted anything are dropped by WithLatestFrom.
            var locationMissingObservable = Observable
                .FromEventPattern<LocationMissingEventArgs>(DesktopLocationManager.Instance, nameof(DesktopLocationManager.LocationMissing))
                .WithLatestFrom(LifecycleService.CoreState, (a, b) => (b, a.EventArgs))
                .Where(a => a.Item1.AsEnum != RenteviaCoreState.CoreState.Session)
                .Select(a => a.Item2);

            Disposable.Add(locationMissingObservable.Subscribe(@delegate.OnLocationMissing));

            // Stops the session on the task pool when protection becomes Protected while the
            // volume is mounted; the mounted check keeps a stop from running twice.
            Disposable.Add(ProtectionService.State
                .Where(ShouldStop)
                .ObserveOn(TaskPoolScheduler.Default)
                .Subscribe(HandleProtectionStateChange));

            // Stops the session when the core leaves Session while the volume is mounted.
            Disposable.Add(LifecycleService.CoreState
                .Where(ShouldStop)
                .ObserveOn(TaskPoolScheduler.Default)
                .Subscribe(HandleCoreStateChange));

            // CombineLatest re-evaluates on every change of either stream, so the session starts
            // once the core is in Session, protection is Released and the volume is not yet
            // mounted.
            Disposable.Add(LifecycleService.CoreState
                .CombineLatest(ProtectionService.State, Tuple.Create)
                .Where(ShouldStart)
                .ObserveOn(TaskPoolScheduler.Default)
                .Subscribe(HandleSessionStarted));
        }

        /// <summary>
        /// Static, so shared by every instance; keys are (desktop path, mobile location id) pairs
        /// whose link was verified, and an entry expires after two minutes so the link is checked
        /// again later.
        /// </summary>
        private static readonly KeyCache _linkCache = CacheFactory
            .CreateKeyCache(new CacheConfiguration { ExpirationTime = TimeSpan.FromMinutes(2) });

        private IRenteviaDesktopDelegate DesktopDelegate()
            => (IRenteviaDesktopDelegate)Delegate;

        /// <summary>
        /// For the reasons listed below nothing is invalidated; any other reason, for example a
        /// rename or delete, clears the encryption header caches of each physical path in the
        /// event.
        /// </summary>
        public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
        {
            if (new List<FileCacheItemInvalidatedReason>
                {
                    FileCacheItemInvalidatedReason.AttributesChanged,
                    FileCacheItemInvalidatedReason.FileFlushed,
                    FileCacheItemInvalidatedReason.FileLengthChanged,
                    FileCacheItemInvalidatedReason.ItemCopied,
                    FileCacheItemInvalidatedReason.ItemCreated,
                    FileCacheItemInvalidatedReason.TimesChanged
                }.Contains(args.Reason))
            {
                return;
            }

            foreach (var physicalPath in args.PhysicalPaths)
            {
                _encryptionService.InvalidateHeaderCaches(physicalPath);
            }
        }

        public void OnInvalidated()
        {
            _encryptionService.InvalidateHeaderCaches();
        }

        /// <summary>
        /// Called from both stop handlers and from Stop; detaching OnDesktopLocationChanged here
        /// balances the attach in OnCoreStarting, so repeated start and stop cycles keep at most
        /// one handler.
        /// </summary>
        private void StopDesktopLocations()
        {
            DesktopLocationManager.Instance.StopRefreshLocations();
            UnmountVolume();
            DesktopDelegate().OnSessionEnd();
            _timer.Stop();
            DesktopLocationManager.Instance.LocationChanged -= OnDesktopLocationChanged;
        }

        /// <summary>
        /// The location manager is refreshed only for an update of the same user; when the user is
        /// invalidated or switched it is skipped. The file cache is notified in every case.
        /// </summary>
        protected override void OnUserDidChange(UserChangedContext userChangedContext)
        {
            base.OnUserDidChange(userChangedContext);
            if (!userChangedContext.Invalidated && !userChangedContext.Switched)
            {
                UpdateLocationManager(_userManagementService.CurrentUser);
            }

            FileCache.NotifyInvalidated();
        }

        private void UpdateLocationManager(IUser user)
        {
            // Takes each policy entry's Windows path and drops blank ones; a null policy gives
            // null. Example: Windows values "C:\A", "" and "  " give ["C:\A"].
            List<string> ParseLocations(LocationPolicy locationPolicy) =>
                locationPolicy?.Locations.Select(location => location.Windows).Where(path => !string.IsNullOrWhiteSpace(path)).ToList();

            // Required locations become the block list and whitelisted locations the allow list
            // passed to RefreshLocations, with the user's location limit.
            var blocklist = ParseLocations(user.RequiredLocations);
            var allowlist = ParseLocations(user.WhitelistedLocations);

            DesktopLocationManager.Instance.RefreshLocations(user.MaxLocations, blocklist, allowlist, true);
        }

        /// <summary>
        /// Session start sequence: the time-skew check is started on the task pool without being
        /// awaited, locations are refreshed from the current user's policy, refresh is started, the
        /// delegate is told, and the volume is mounted, which can block on the failure dialog.
        /// </summary>
        private async Task OnCoreStarting()
        {
            Task.Factory.StartNew(_core.VerifySystemTimeSkew);

            UpdateLocationManager(_userManagementService.CurrentUser);
            DesktopLocationManager.Instance.StartRefreshLocations();
            DesktopDelegate().OnSessionStarted();
            MountVolume();

            // With no stored desktop locations the delegate is asked to prompt for one after
            // mounting.
            if (!DesktopLocationManager.Instance.StoredDesktopLocations.Any())
            {
                DesktopDelegate().OnNoLocationDefined();
            }

            DesktopLocationManager.Instance.LocationChanged += OnDesktopLocationChanged;

            // Awaits the timer start with UpdateAllLocationStatus as its action.
            await _timer.Start(UpdateAllLocationStatus, true);
        }

        /// <summary>
        /// Only newly enabled locations are checked here; the timer covers all valid locations.
        /// </summary>
        private void OnDesktopLocationChanged(object sender, LocationChangedEventArgs args)
        {
            if (args.Verb == LocationChangedVerb.Enabled)
            {
                UpdateLocationStatus(args.Location);
            }
        }

        /// <summary>
        /// Takes one location from an Enabled event or all valid locations from the timer. Returns
        /// early when there is no user or the user lacks the BusinessNameBlocklist policy.
        /// </summary>
        private void UpdateLocationStatus(params IDesktopLocation[] desktopLocations)
        {
            var currentUser = _userManagementService.CurrentUser;
            if (currentUser == null || !currentUser.HasPolicy(PolicyKey.BusinessNameBlocklist))
                return;

            // Exceptions are logged and not rethrown, so a bad regex or location cannot break the
            // timer or the event handler that call this.
            try
            {
                var blocklistRegex = currentUser.BusinessNameBlocklist;
                // The filter keeps a location whose path equals "Dropbox" or does not end in "Team
                // Folders". The rest is ordered by NaturalComparer with swapped arguments, the
                // reverse of that comparer's order, and the first name not matching the block list
                // regex is picked. If one is found, the delegate is told an upgrade is required
                // for that location.
                var locationWithWhiteListedName = desktopLocations
                    .Where(location => ((location.Path != "Dropbox") is false || !location.Path.EndsWith(@"Team Folders")))
                    .Sorted((a, b) => NaturalComparer.Compare(b.Name, a.Name))
                    .FirstOrDefault(location => !blocklistRegex.IsMatch(location.Name));

                if (locationWithWhiteListedName is IDesktopLocation desktopLocation)
                {
                    DesktopDelegate().OnBusinessProviderUpgradeRequired(currentUser.Plan, desktopLocation);
                }
            }
            catch(Exception exception)
            {
                Log.PublicLink.Error("LocationService.UpdateLocationStatus: ", exception);
            }
        }

        /// <summary>
        /// Concat subscribes each step only after the previous one completes: Stop runs
        /// StopDesktopLocations synchronously and completes with no values, then protection reset,
        /// core reset and settings save run in that order.
        /// </summary>
        public IObservable<Unit> Reset() => Observable.Concat(
            Observable.Create<Unit>(Stop).IgnoreElements(),
            ProtectionService.Reset(),
            _core.Reset(),
            DefaultRenteviaSettings.Instance.Save());

        public void SetPermissions(string path, List<IKeyHolder> permissionKeyHolders, CancellationToken cancellationToken)
        {
            // The ad hoc group is created, if needed, before the permissions are written to the
            // item.
            _userManagementService.CreateAdhocGroupForKeyHoldersIfRequired(permissionKeyHolders, cancellationToken);

            _fileSystemService.SetPermissions(path, permissionKeyHolders);
        }

        /// <summary>
        /// The key holders that may open the item; throws AccessDeniedException when the current
        /// user is not one of them.
        /// </summary>
        public Dictionary<string, IKeyHolder> GetPermissions(string path, CancellationToken cancellationToken)
        {
            // Cancellation is checked once up front; the lookup itself does not take the token.
            cancellationToken.ThrowIfCancellationRequested();
            return _fileSystemService.GetPermissionIds(path, true);
        }

        /// <summary>
        /// The item's key holders as written in it, without checking the current user's access.
        /// </summary>
        public Dictionary<string, IKeyHolder> GetOwner(string path, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            return _fileSystemService.GetPermissionIds(path, false);
        }

        public void EncryptFilename(string path, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            _fileSystemService.EncryptFilename(path);
        }

        public void DecryptFilename(string path, CancellationToken cancellationToken)
        {
            cancellationToken.ThrowIfCancellationRequested();
            _fileSystemService.DecryptFilename(path);
        }

        /// <summary>
        /// Reuses the mobile location whose ID the desktop location stores, else creates one for
        /// the provider's storage type. Either way the link is verified, which throws
        /// WrongAccountLinkedException and removes the link when the mobile side never shows the
        /// link file.
        /// </summary>
        public MobileLocation FindOrCreateMobileLocation(IDesktopLocation desktopLocation, CancellationTokenSource cts)
        {
            MobileLocation mobileLocation;

            // Use the mobile location ID linked to the desktop location if we have one already
            if (string.IsNullOrWhiteSpace(desktopLocation.MobileLocationId) || !TryFindMobileLocation(desktopLocation.MobileLocationId, out mobileLocation))
            {
                // Create a new mobile location if we don't have an ID yet
                mobileLocation = CreateMobileLocation(desktopLocation.Provider.StorageType, cts);
            }

            IdentifyMobileLocation(desktopLocation, mobileLocation, cts.Token);
            // Cancellation before verification throws; this check keeps a cancellation that came
            // later from storing the ID.
            if (!cts.IsCancellationRequested)
            {
                desktopLocation.MobileLocationId = mobileLocation.Id;
            }

            return mobileLocation;
        }

        /// <summary>
        /// The hidden link files (Rentevia_Secured_Link….dat) in a location's writable root.
        /// </summary>
        public static IEnumerable<FileSystemEntryInfo> LinkFiles(string writableRoot)
        {
            // Matches files whose name contains Rentevia_Secured_Link and ends in .dat, for
            // example "a_Rentevia_Secured_Link_7.dat"; "Rentevia_Secured_Link.dat.tmp" does not
            // match.
            return Directory.GetFileSystemEntryInfos(writableRoot, false)
                .Where(a => !a.IsDirectory && Regex.IsMatch(a.FileName, @"^.*Rentevia_Secured_Link.*\.dat$"));
        }

        private void IdentifyMobileLocation(IDesktopLocation desktopLocation, MobileLocation mobileLocation, CancellationToken token)
        {
            token.ThrowIfCancellationRequested();

            // A cache hit means this pair was verified within the last two minutes, so the file
            // check and polling are skipped.
            var key = CacheKey.From(desktopLocation.Path, mobileLocation.Id);
            if (_linkCache.Contains(key))
            {
                return;
            }

            // Any existing link file is reused, whatever ID it holds; only when none exists is a
            // new hidden file created holding the mobile location ID. CreateNew fails if the
            // generated name already exists.
            var linkFileId = LinkFiles(desktopLocation.WritableRoot)
                .FirstOrDefault()
                ?.FullPath;

            if (linkFileId is null)
            {
                var linkFileName = FilenameHelper.CreateLinkFileName();
                linkFileId = Path.Combine(desktopLocation.WritableRoot, linkFileName);
                using (var fs = File.Open(
                            linkFileId,
                            FileMode.CreateNew,
                            FileSystemRights.Write,
                            FileShare.Read,
                            FileFlags.None,
                            FileAttributes.Hidden))
                {
                    fs.WriteLine(mobileLocation.Id);
                }
            }

            // Polls right away (StartWith) and then each second until 20 seconds have passed.
            // SkipWhile and FirstOrDefaultAsync yield true at the first successful lookup, or
            // false when the window ends. Wait blocks the calling thread meanwhile, and errors
            // other than ResourceNotFoundException propagate out of it.
            var timeout = TimeSpan.FromSeconds(20);
            var linkFound = Observable.Interval(TimeSpan.FromSeconds(1))
                .TakeUntil(DateTime.Now.Add(timeout))
                .StartWith(-1L)
                .Select(_ => VerifyPath(((IPathCreatorService)_pathConverterService).ToPhysicalPath(linkFileId), mobileLocation, token))
                .SkipWhile(found => !found)
                .FirstOrDefaultAsync()
                .Wait();

            // The link file never reached the mobile account, so the desktop folder does not sync
            // to this mobile location: the link and the mobile location are deleted before
            // throwing.
            if (!linkFound)
            {
                // Invalidate
                DeleteMobileLocationForDesktopLocation(desktopLocation);
                DeleteMobileLocation(mobileLocation.Id);

                // Report
                throw new WrongAccountLinkedException(AuthenticatorTypeHelper.GetDisplayName(desktopLocation.Provider.StorageType));
            }

            // Reached only after a successful check, so only verified pairs are cached.
            _linkCache.AddOrUpdate(key);
        }

        /// <summary>
        /// Resolves and links each path's desktop location; every path must map to an equal mobile
        /// location, otherwise it logs and throws. With no paths the result stays null and
        /// NoAccountLinkedException is thrown. Example: two files in one synced folder give the
        /// same location and pass.
        /// </summary>
        public MobileLocation MobileLocationForPaths(CancellationTokenSource cts, params IPathDescriptor[] paths)
        {
            MobileLocation mobileLocation = null;

            foreach (var path in paths)
            {
                var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationForPath(path, true);
                var currentMobileLocation = FindOrCreateMobileLocation(desktopLocation, cts);
                if (mobileLocation != null && !Equals(currentMobileLocation, mobileLocation))
                {
                    Log.PublicLink.Error("LocationService.MobileLocationForPaths found different locations for one FilePath currentMobileLocation: "
                        + currentMobileLocation.DisplayName + " mobileLocation: " + mobileLocation.DisplayName);
                    throw new ArgumentException("Sharing multiple files from multiple locations is not allowed.");
                }

                mobileLocation = currentMobileLocation;
            }

            if (mobileLocation is null)
            {
                throw new NoAccountLinkedException();
            }

            return mobileLocation;
        }

        /// <summary>
        /// Turns a missing remote item into false so the polling in IdentifyMobileLocation keeps
        /// waiting; other exceptions propagate.
        /// </summary>
        private bool VerifyPath(PathDescriptor path, MobileLocation mobileLocation, CancellationToken token)
        {
            try
            {
                MobileItemForPath(path, mobileLocation, token);
                return true;
            }
            catch (ResourceNotFoundException)
            {
                // The file does not exist on the mobile device yet, we have to wait until it is synced
                return false;
            }
        }

        public string MobileLocationItemForPath(PathDescriptor path, CancellationTokenSource cts)
        {
            var mobileLocation = MobileLocationForPaths(cts, path);
            return MobileItemForPath(path, mobileLocation, cts.Token);
        }

        /// <summary>
        /// The path is made relative to its desktop location root and looked up in the mobile
        /// location under that relative path.
        /// </summary>
        private string MobileItemForPath(PathDescriptor path, MobileLocation mobileLocation, CancellationToken token)
        {
            var desktopLocation = DesktopLocationManager.Instance.GetDesktopLocationForPath(path, true);
            var relativePath = desktopLocation.GetRelativePath(path.Physical.Absolute);
            return mobileLocation.GetItemForPath(relativePath, token);
        }

        /// <summary>
        /// Maps the virtual path to its plain physical path and requires a valid desktop location
        /// whose provider supports secure public links. Reads the file key, names and content size
        /// from the encrypted item, then resolves the mobile item and requests its public link.
        /// </summary>
        public FileInfo PublicLinkFileInfoForFile(string virtualPath, MobileLocation mobileLocation, CancellationTokenSource cts)
        {
            var physicalPath = _fileSystemService.GetPlainPath(virtualPath);

            var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalPath);
            if (desktopLocation == null)
            {
                throw new ShareSecurePublicLinkNotSupportedException();
            }

            var provider = desktopLocation.Provider;
            if (provider == null || !provider.ShareSecurePublicLinkSupported)
            {
                throw new ShareSecurePublicLinkNotSupportedException(desktopLocation.DisplayName);
            }

            IAesKey key;
            string currentVirtualFilename, currentPhysicalFilename;
            long contentSize;
            bool hasEncryptedFilename;

            // The item is opened and closed inside this block, so it is not held open during the
            // slower remote calls below.
            using (var secItem = SecItem.Get(physicalPath, FileMode.Open, FileSystemRights.ReadWrite, FileShare.Read, FileFlags.None, FileAttributes.Normal))
            {
                key = secItem.Header.FileKey;
                currentVirtualFilename = secItem.GetVirtualFilename();
                currentPhysicalFilename = secItem.Filename;
                hasEncryptedFilename = secItem.HasEncryptedFilename;
                // Content size is the on-disk size minus the header overhead; for example a 1,200
                // byte file with 200 bytes of overhead gives 1,000.
                contentSize = File.GetFileSystemEntryInfo(secItem.FullPath).FileSize - secItem.Header.GetOverhead();
            }

            cts.Token.ThrowIfCancellationRequested();

            try
            {
                var path = MobileLocationItemForPath(((IPathCreatorService)_pathConverterService).ToPhysicalPath(physicalPath), cts);
                var linkId = mobileLocation.GetPublicLink(path, cts.Token);
                return new FileInfo(currentVirtualFilename, currentPhysicalFilename, hasEncryptedFilename, path, linkId, key, contentSize);
            }
            catch (SharingForbiddenException)
            {
                // Rethrown with a localized message naming the account that has sharing disabled.
                throw new SharingForbiddenException(string.Format(SecStrings.MSG_SharingHasBeenDisabledForThisAccount, mobileLocation.DisplayName));
            }
        }

        public void ShareSecurePublicLink(List<FileInfo> fileInfos, MobileLocation mobileLocation, CancellationToken cancellationToken = default(CancellationToken))
        {
            string authorizationCode = null;
            try
            {
                // The authorization code is optional, sharing works without it.
                authorizationCode = _userManagementService.KeyServer.GetAuthorizationCode(cancellationToken);
            }
            catch (KeyServerException exception)
            {
                // Only KeyServerException is swallowed; the delegate then gets a null
                // authorization code, while other exceptions propagate.
                Log.PublicLink.Warn("Could not get an authorization code as a session path because: ", exception);
            }

            // The payload carries the storage account's ID, the storage type and the current
            // user's ID together with the file infos.
            var locationId = mobileLocation.Operator.GetAccountInfo(cancellationToken).Id;
            var json = new ShareableData(fileInfos, locationId, mobileLocation.StorageType, _userManagementService.CurrentUser.Id);

            Log.PublicLink.Info("LocationService.ShareSecurePublicLink data:", json);
            Delegate.OnSharePublicLink(json, authorizationCode);
        }

        /// <summary>
        /// Retries until mounting succeeds or the user declines in the failure dialog. The count
        /// starts at 1 for the first attempt and goes to the dialog. If the user declines, this
        /// returns without an error and the volume stays unmounted.
        /// </summary>
        public void MountVolume()
        {
            int retryCount = 0;
            while (true)
            {
                try
                {
                    retryCount++;
                    _fileSystemService.MountVolume();
                    return;
                }
                catch (Exception e)
                {
                    Log.Volume.Error(e);
                    var recoveryContext = ShowMountFailureDialog(e, retryCount, DesktopDelegate());
                    if (!recoveryContext.ShouldRetry)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the volume is not mounted; on failure it asks the user the same way,
        /// without a retry count.
        /// </summary>
        public void UnmountVolume()
        {
            if (!_fileSystemService.IsVolumeMounted)
            {
                return;
            }

            while (true)
            {
                try
                {
                    _fileSystemService.UnmountVolume();
                    return;
                }
                catch (Exception e)
                {
                    Log.Volume.Error(e);
                    var recoveryContext = ShowUnmountFailureDialog(e, DesktopDelegate());
                    if (!recoveryContext.ShouldRetry)
                    {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Blocks the calling thread until the delegate calls back. A manual reset event stays
        /// signalled, so a callback that runs synchronously before WaitOne still releases the wait.
        /// </summary>
        private MountingFailureRecoveryContext ShowMountFailureDialog(Exception e, int retryCount, IRenteviaDesktopDelegate @delegate)
        {
            MountingFailureRecoveryContext result = null;
            var wait = new ManualResetEvent(false);
            @delegate.OnMountFailed(e, retryCount,
                a =>
                {
                    result = a;
                    wait.Set();
                });

            wait.WaitOne();
            return result;
        }

        private MountingFailureRecoveryContext ShowUnmountFailureDialog(Exception e, IRenteviaDesktopDelegate @delegate)
        {
            MountingFailureRecoveryContext result = null;
            var wait = new ManualResetEvent(false);
            @delegate.OnUnmountVolumeFailed(e, a =>
                {
                    result = a;
                    wait.Set();
                });

            wait.WaitOne();
            return result;
        }

        /// <summary>
        /// Clears the cached link, deletes the mobile location, then clears the ID on every stored
        /// desktop location sharing it, so the next FindOrCreateMobileLocation creates and links a
        /// new one.
        /// </summary>
        public void DeleteMobileLocationForDesktopLocation(IDesktopLocation location)
        {
            _linkCache.Remove(CacheKey.From(location.Path, location.MobileLocationId));
            DeleteMobileLocation(location.MobileLocationId);
            DesktopLocationManager.Instance.StoredDesktopLocations.Where(a => a.MobileLocationId == location.MobileLocationId).ToList().ForEach(a => a.MobileLocationId = null);
        }

        private bool IsMounted(LocationChangedEventArgs locationChangedEventArgs)
            => _fileSystemService.IsVolumeMounted;

        /// <summary>
        /// Also guards against stopping twice: once unmounted, further Protected states are
        /// ignored.
        /// </summary>
        private bool ShouldStop(ProtectionState protectionState)
            => protectionState == ProtectionState.Protected && _fileSystemService.IsVolumeMounted;

        private void HandleProtectionStateChange(ProtectionState protectionState)
            => StopDesktopLocations();

        private bool ShouldStop(RenteviaCoreState renteviaCoreState)
            => renteviaCoreState.AsEnum != RenteviaCoreState.CoreState.Session && _fileSystemService.IsVolumeMounted;

        private void HandleCoreStateChange(RenteviaCoreState renteviaCoreState)
            => StopDesktopLocations();

        /// <summary>
        /// The not-mounted condition keeps repeated combined emissions from starting a second
        /// session.
        /// </summary>
        private bool ShouldStart(Tuple<RenteviaCoreState, ProtectionState> coreAndProtectionState)
            => coreAndProtectionState.Item1.AsEnum == RenteviaCoreState.CoreState.Session
                && coreAndProtectionState.Item2 == ProtectionState.Released
                && !_fileSystemService.IsVolumeMounted;

        /// <summary>
        /// Async void, so the Rx subscription does not await startup.
        /// </summary>
        private async void HandleSessionStarted(Tuple<RenteviaCoreState, ProtectionState> coreAndProtectionState)
            => await OnCoreStarting();

        private void UpdateAllLocationStatus()
            => UpdateLocationStatus(DesktopLocationManager.Instance.ValidDesktopLocations.ToArray());

        /// <summary>
        /// Used by Observable.Create in Reset: stops the session, completes without values and
        /// returns an empty disposable since there is nothing to cancel.
        /// </summary>
        private IDisposable Stop(IObserver<Unit> observer)
        {
            StopDesktopLocations();
            observer.OnCompleted();
            return System.Reactive.Disposables.Disposable.Empty;
        }
    }
}
