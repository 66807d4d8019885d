/*
 * Keeps a process-wide singleton set of desktop locations, persists it through SettingsStorage and
 * keeps it in line with provider detection and policy. Init builds the one instance either from
 * stored settings, after removing duplicates and disabling conflicting entries, or from defaults.
 * The constructor wires each location's change events. RefreshLocations runs under a lock, on
 * demand or every 15 seconds through a Repeat: it asks each provider loader for paths, then adds,
 * converts or removes locations, marks required and whitelisted ones, and enables or auto-disables
 * them within the visible-count limit. Every location property change saves all settings and
 * becomes a LocationChanged event, which also reports whether the combined network or named-stream
 * state flipped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.Location;
using Rentevia.UI.Analytics;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Path = Fenvivia.Common.IO.Path;
using Fenvivia.Common.Net45.Threading;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.Desktop.Locations
{
    public partial class DesktopLocationManager
    {
        /// <summary>
        /// Only read when StartRefreshLocations first creates the Repeat, so changing it has no
        /// effect on a Repeat that already exists.
        /// </summary>
        public const int RefreshLocationsPeriodSeconds = 15;

        /// <summary>
        /// Replaced as a whole by the four-argument RefreshLocations. Locations matched here get
        /// Required set and are enabled whenever they exist, without being trimmed by the visible
        /// limit.
        /// </summary>
        private List<LocationMatcher> requiredLocationMatchers = new List<LocationMatcher>();
        /// <summary>
        /// Also replaced on each policy refresh. A non-empty list turns on whitelist restrictions
        /// in HasWhitelistRestrictions, StorageType, SupportsNamedStreams, AddCustomDesktopLocation
        /// and HandleLocationChanged.
        /// </summary>
        private List<LocationMatcher> whitelistedLocationMatchers = new List<LocationMatcher>();
        /// <summary>
        /// Null while auto-refresh is off. StopRefreshLocations nulls it only after Stop succeeds.
        /// </summary>
        private Repeat refreshRepeat;
        private readonly DesktopLocationSettings desktopLocationSettings;
        private readonly IRenteviaSettings renteviaSettings;
        /// <summary>
        /// Stays zero until RefreshLocations(int, ...) sets it. While it is zero, CanEnable always
        /// returns false because any enabled count is at least zero, so new locations are added but
        /// not enabled.
        /// </summary>
        private int maxVisibleDesktopLocations;
        private readonly MobileLocationDao mobileLocationDao;
        /// <summary>
        /// Every add, remove and clear locks on the set itself. Readers go through
        /// StoredDesktopLocations, which copies it under the same lock.
        /// </summary>
        private readonly HashSet<IDesktopLocation> storedDesktopLocations;
        private readonly IPathConverterService pathConverterService;
        /// <summary>
        /// Guarded by lockerInstance. It is set once by Init and never replaced afterwards.
        /// </summary>
        private static DesktopLocationManager instance;
        private static readonly object lockerInstance = new object();
        /// <summary>
        /// Serializes whole refresh passes, so a timer tick and a manual policy refresh cannot
        /// interleave.
        /// </summary>
        private static readonly object lockerRefresh = new object();
        /// <summary>
        /// Returns null until Init has run.
        /// </summary>
        public static DesktopLocationManager Instance
        {
            get
            {
                lock (lockerInstance)
                    return instance;
            }
        }

        public bool IsAutoRefreshing => refreshRepeat != null;

        /// <summary>
        /// Each read takes a fresh copy under the lock. Callers can enumerate it while other
        /// threads add or remove, and loops that read it repeatedly see updated contents.
        /// </summary>
        public List<IDesktopLocation> StoredDesktopLocations { get { lock (storedDesktopLocations) return storedDesktopLocations.ToList(); } }

        public List<IDesktopLocation> ValidDesktopLocations => StoredDesktopLocations.Where(x => x.IsValid()).ToList();

        /// <summary>
        /// With whitelist restrictions only Enabled locations are considered, otherwise all of
        /// them. Example: one auto-disabled network location with no whitelist gives Network. With
        /// a whitelist that location is filtered out first, which gives Fixed.
        /// </summary>
        public CombinedDriveType StorageType => IsNetworkDrive((HasWhitelistRestrictions() ? StoredDesktopLocations.Where(x => x.Enabled) : StoredDesktopLocations).ToList()) ? CombinedDriveType.Network : CombinedDriveType.Fixed;

        /// <summary>
        /// Empty input gives false. Otherwise a single enabled or auto-disabled location on a
        /// network drive is enough.
        /// </summary>
        private static bool IsNetworkDrive(IList<IDesktopLocation> locations)  => locations.Any() && locations.Any(x => IsNetworkDrive(x.Enabled, x.AutoDisabled, x.DriveType));

        private static bool IsNetworkDrive(bool enabled, bool autoDisabled, System.IO.DriveType driveType) => (enabled || autoDisabled) && driveType == System.IO.DriveType.Network;

        /// <summary>
        /// Uses the same filtering as StorageType, but every considered location must support named
        /// streams.
        /// </summary>
        public bool SupportsNamedStreams => IsNtFileSystem((HasWhitelistRestrictions() ? StoredDesktopLocations.Where(x => x.Enabled) : StoredDesktopLocations).ToList());

        /// <summary>
        /// Empty input gives true. Locations that are neither enabled nor auto-disabled count as
        /// supporting, so they can never make the result false.
        /// </summary>
        private static bool IsNtFileSystem(IList<IDesktopLocation> locations) => locations.Any() == false ? true : locations.All(x => IsNtFileSystem(x.Enabled, x.AutoDisabled, x.SupportsNamedStreams));

        private static bool IsNtFileSystem(bool enabled, bool autoDisabled, bool isNtFileSystem) => (enabled || autoDisabled) ? isNtFileSystem : true;

        public event EventHandler<LocationChangedEventArgs> LocationChanged;

        public event EventHandler<Fenvivia.Common.IO.FileSystemItemChangedEventArgs> FileSystemItemChanged;

        public event EventHandler<LocationMissingEventArgs> LocationMissing;

        /// <summary>
        /// Copies the stored locations into a HashSet, so entries that compare equal collapse into
        /// one. Each location is then wired and probed in turn, and finally the manager subscribes
        /// to settings resets and to its own LocationChanged.
        /// </summary>
        private DesktopLocationManager(IRenteviaSettings renteviaSettings, DesktopLocationSettings desktopLocationSettings, MobileLocationDao mobileLocationDao, IPathConverterService pathConverterService)
        {
            this.renteviaSettings = renteviaSettings;
            this.desktopLocationSettings = desktopLocationSettings;
            this.mobileLocationDao = mobileLocationDao;
            this.storedDesktopLocations = new HashSet<IDesktopLocation>(desktopLocationSettings.StoredDesktopLocations);
            this.pathConverterService = pathConverterService;

            // The scheduler allows one task at a time, so queued reconnect tasks run one after
            // another off the constructor's thread, not in parallel.
            var taskFactory = new TaskFactory(new LimitedConcurrencyLevelTaskScheduler(1));
            // Reassigned for every location in the loop. The 3000 ms open timeout keeps an
            // unreachable path from blocking startup for long.
            var exists = true;

            // Initalize Locations
            foreach (var location in storedDesktopLocations)
            {
                location.PropertyChanged += Location_PropertyChanged;
                location.FileSystemItemChanged += FileSystemItemChangedHandler;

                // 3 seconds timeout to detect exists
                exists = location.Exists() && Directory.CanOpen(location.Path, FileSystemRights.Read, FileShare.ReadWriteDelete, 3000);

                // Display and folder names are only refreshed for providers that are not flagged
                // LongDetectionTime.
                if (location.IsProvider == true)
                {
                    var provider = location.Provider;

                    if (provider.LongDetectionTime == false)
                    {
                        // When the path is not reachable, stored names are kept and only blank
                        // ones are filled. When it is reachable, both names are overwritten with
                        // the provider's current values.
                        if (exists == false)
                        {
                            if (string.IsNullOrWhiteSpace(location.DisplayName) == true)
                                location.DisplayName = provider.GetDisplayName(location.Path);

                            if (string.IsNullOrWhiteSpace(location.FolderName) == true)
                                location.FolderName = provider.GetFolderName(location.Path);
                        }
                        else
                        {
                            location.DisplayName = provider.GetDisplayName(location.Path);
                            location.FolderName = provider.GetFolderName(location.Path);
                        }
                    }
                }

                // Locations auto-disabled for policy or any reason other than PathUnavailable are
                // not reconnected, and neither are user-disabled ones.
                if (Configuration.TryReconnectRemoteLocationsOnStartup == true && exists == false && location.IsNetworkLocation == true)
                {
                    if (location.Enabled || (location.AutoDisabled && location.AutoDisableReason == AutoDisableReason.PathUnavailable))
                    {
                        // since drive letters were not computed yet, a network drive with active drive letter is not available yet.
                        // to reconnect such a network drive we enable it in an own task for each location.
                        // afterwards it should be available and auto disabled by path unavailable.
                        taskFactory.StartNew(location.EnableOrReconnect);
                    }
                }

                // Raised after both handlers are attached, so changes made in response already
                // reach this manager.
                location.RaiseLocationInitialized();
            }

            renteviaSettings.Resetted += RenteviaSettings_Resetted;
            // Through this self-subscription every LocationChanged, including Added and Removed,
            // persists the whole set.
            LocationChanged += DesktopLocationManager_LocationChanged;
        }

        private void DesktopLocationManager_LocationChanged(object sender, LocationChangedEventArgs e)
        {
            SaveAll();
        }

        /// <summary>
        /// Records the current locations for activity tracking first. The Repeat is created once
        /// and reused, and any exception from Start is logged, not thrown.
        /// </summary>
        public void StartRefreshLocations()
        {
            DesktopLocationActivity.Track(this.StoredDesktopLocations);

            if (refreshRepeat == null)
                refreshRepeat = new Repeat(TimeSpan.FromSeconds(RefreshLocationsPeriodSeconds)); // 15 secs checks will do

            try
            {
                refreshRepeat.Start(() => RefreshLocations(), false);
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Error(ex);
            }
        }

        /// <summary>
        /// If Stop throws, refreshRepeat stays set and IsAutoRefreshing keeps reporting true.
        /// </summary>
        public void StopRefreshLocations()
        {
            if (refreshRepeat != null)
            {
                try
                {
                    refreshRepeat.Stop();
                    refreshRepeat = null;
                }
                catch (Exception ex)
                {
                    Log.ProviderDetection.Error(ex);
                }
            }
        }

        /// <summary>
        /// Stores the limit and rebuilds both matcher lists before refreshing. Null lists yield
        /// empty matchers, and an empty whitelist lifts the whitelist restriction.
        /// </summary>
        public void RefreshLocations(int maxLocationsAllowed, List<string> requiredLocations, List<string> whitelistedLocations, bool skipSlowDetectionProvider = false)
        {
            maxVisibleDesktopLocations = maxLocationsAllowed;
            requiredLocationMatchers = ToLocationMatchers(requiredLocations);
            whitelistedLocationMatchers = ToLocationMatchers(whitelistedLocations);
            RefreshLocations(skipSlowDetectionProvider);
        }

        /// <summary>
        /// Each string is passed through StringExtensions.Expanded, wrapped in a LocationMatcher
        /// and kept only when Valid. A null list yields an empty list, not null.
        /// </summary>
        private static List<LocationMatcher> ToLocationMatchers(List<string> locations)
        {
            return locations?.Select(StringExtensions.Expanded).Select(x => new LocationMatcher(x)).Where(m => m.Valid)
                   .ToList()
                   ?? new List<LocationMatcher>();
        }

        /// <summary>
        /// The order matters. Provider detection first updates the set. Flags are then reset, with
        /// everything whitelisted when no whitelist applies, before matchers re-mark them. The
        /// enable and disable pass reads those flags, so it must come after them.
        /// </summary>
        public void RefreshLocations(bool skipSlowDetectionProvider = false)
        {
            lock (lockerRefresh)
            {
                Log.ProviderDetection.Info("DesktopLocationManager.RefreshLocations");

                RefreshCurrentLocations(skipSlowDetectionProvider);

                foreach (var location in this.StoredDesktopLocations)
                {
                    location.Required = false;
                    location.Whitelisted = HasWhitelistRestrictions() == false;
                }

                // Results are flattened in matcher order, one GetMatchingDesktopLocations call per
                // matcher.
                var requiredLocations = ClaimFirstDetectedLocations(requiredLocationMatchers, required: true);
                requiredLocations.ForEach(x => x.Required = true);

                var whitelistedLocations = ClaimFirstDetectedLocations(whitelistedLocationMatchers, required: false);
                whitelistedLocations.ForEach(x => x.Whitelisted = true);

                RefreshLocations(maxVisibleDesktopLocations, HasWhitelistRestrictions());
                ValidDesktopLocations.ForEach(x => x.UpdateMissingRestriction());

                Log.ProviderDetection.Info("DesktopLocationManager.RefreshLocations DONE");
            }
        }

        /// <summary>
        /// Restrictions count as active only when at least one whitelist string produced a valid
        /// matcher.
        /// </summary>
        private bool HasWhitelistRestrictions()
        {
            return whitelistedLocationMatchers.Count > 0;
        }

        /// <summary>
        /// Existing folder names are passed in path order. If no collision-free name is found, an
        /// already-exists exception is thrown. The chosen name serves as both display name and
        /// folder name.
        /// </summary>
        private IDesktopLocation CreateCustomDesktopLocation(string path)
        {
            // Get Collision free FolderName for DesktopLocations
            if (!LocationUtils.TryGetCollisionFreeFolderName(path, StoredDesktopLocations.OrderBy(x => x.Path).Select(x => x.FolderName).ToArray(), out string collisionFreeFolderName))
                throw new AddDesktopLocationFolderAlreadyExistsException(path);

            return new DesktopLocation(path, collisionFreeFolderName, collisionFreeFolderName);
        }

        /// <summary>
        /// Display and folder names are left to the DesktopLocation constructor that takes the
        /// provider loader.
        /// </summary>
        private IDesktopLocation CreateProviderDesktopLocation(AbstractProviderLoader providerLoader, string path)
        {
            return new DesktopLocation(providerLoader, path);
        }

        /// <summary>
        /// Matched locations are returned to the caller, which sets the flag on them.
        /// </summary>
        private List<IDesktopLocation> ClaimFirstDetectedLocations(List<LocationMatcher> matchers, bool required)
        {
            return matchers.SelectMany(location => GetMatchingDesktopLocations(location, required)).ToList();
        }

        /// <summary>
        /// True only when the path contains none of Path.PathSeparatorChars. For example, "Docs"
        /// gives true and "a\b" gives false.
        /// </summary>
        private static bool IsValidProviderPath(string path)
        {
            return Path.PathSeparatorChars.Any(s => path.Contains(s)) == false;
        }

        /// <summary>
        /// Logs the matcher first. When it covers all provider paths, the event carries only the
        /// loader. Otherwise it also carries the matcher's pattern.
        /// </summary>
        private void RecordMissingLocation(AbstractProviderLoader providerLoader, LocationMatcher matcher)
        {
            Log.ProviderDetection.Warn("DesktopLocationManager LocationMissing", matcher);
            if (matcher.AllProviderPaths == true)
            {
                LocationMissing?.Invoke(this, new LocationMissingEventArgs(providerLoader));
            }
            else
            {
                LocationMissing?.Invoke(this, new LocationMissingEventArgs(matcher.Pattern, providerLoader));
            }
        }

        /// <summary>
        /// Used for a matcher that has no provider loader, so the event carries only the pattern.
        /// </summary>
        private void RecordMissingLocation(LocationMatcher matcher)
        {
            Log.ProviderDetection.Warn("DesktopLocationManager LocationMissing", matcher);
            LocationMissing?.Invoke(this, new LocationMissingEventArgs(matcher.Pattern));
        }

        /// <summary>
        /// Handles one provider loader at a time. A throwing detection leaves that provider's
        /// locations untouched. A null result removes its removable locations. Otherwise existing
        /// custom locations are converted, new ones are created, and locations no longer detected
        /// are removed.
        /// </summary>
        private void RefreshCurrentLocations(bool skipSlowDetectionProvider)
        {
            foreach (var providerLoader in AbstractProviderLoader.GetProviders())
            {
                if (skipSlowDetectionProvider && providerLoader.LongDetectionTime)
                    continue;

                List<string> paths;
                try
                {
                    paths = GetDetectedLocations(providerLoader);
                }
                catch (Exception ex)
                {
                    Log.ProviderDetection.Error($"DesktopLocationManager.GetDetectedLocations of {providerLoader.GetType().Name} failed", ex);
                    continue; // but do not remove
                }

                if (paths == null)
                {
                    // not a single location detected -> remove all locations
                    this.RemoveUnavailableDetectedLocations(providerLoader, null);
                    continue;
                }

                //only use lower case path for comparison
                paths = paths.Select(x => x.ToLower()).ToList();

                // re-use missing managed desktop locations
                ReuseUnmanagedMissingLocations(StoredDesktopLocations, paths, providerLoader);

                // create managed desktop locations for new paths
                var unknowPaths = paths.Where(IsUnknownPath);
                // A loader that supports multiple locations gets a new location per unknown path.
                // Any other loader has its single existing location moved to the path, and a
                // location is created only when none exists. Each addition is marshalled to the UI
                // thread with enabling requested.
                foreach (var path in unknowPaths)
                {
                    if (providerLoader.SupportsMultipleLocations)
                    {
                        var location = CreateProviderDesktopLocation(providerLoader, path);
                        DispatcherHelper.InvokeOnUI(() => TryAddNewValidDesktopLocation(location, true));
                    }
                    else
                    {
                        var userConfigured = StoredDesktopLocations.FirstOrDefault(x => (x is IDesktopLocation configLocation) && configLocation.IsProvider && configLocation.Provider == providerLoader);
                        if (userConfigured != null)
                        {
                            // update path
                            userConfigured.Path = path;
                        }
                        else
                        {
                            // not yet existing
                            DispatcherHelper.InvokeOnUI(() => TryAddNewValidDesktopLocation(CreateProviderDesktopLocation(providerLoader, path), true));
                        }
                    }
                }

                // store locations for provider
                RemoveUnavailableDetectedLocations(providerLoader, paths);
            }
        }

        /// <summary>
        /// A path is unknown when no stored location has an equal path according to Path.IsEqual.
        /// </summary>
        private bool IsUnknownPath(string path)
        {
            return StoredDesktopLocations.Any(x => Path.IsEqual(x.Path, path)) == false;
        }

        /// <summary>
        /// Compares the path against the drive letter from renteviaSettings.VolumeSettings.
        /// </summary>
        private bool IsOnVolumeDrive(string path)
        {
            return Path.IsSameDrive(path, renteviaSettings.VolumeSettings.DriveLetter);
        }

        /// <summary>
        /// Returns null both when the provider reports null and when every detected path lies on
        /// the volume drive. Example with volume drive R: [D:\a, R:\b] gives [D:\a], while [R:\b]
        /// alone gives null, which the caller treats as nothing detected and removes this
        /// provider's locations.
        /// </summary>
        private List<string> GetDetectedLocations(AbstractProviderLoader providerLoader)
        {
            var detectedPaths = providerLoader.GetPaths();
            if (detectedPaths == null)
            {
                return null;
            }

            var cannotBeMounted = detectedPaths.Where(IsOnVolumeDrive).ToList();
            if (!cannotBeMounted.Any())
            {
                // normal case, no conflicts found
                return detectedPaths;
            }

            Log.ProviderDetection.Warn("DesktopLocationManager ignoring paths", (providerLoader, cannotBeMounted));
            var pathsUsable = detectedPaths.Except(cannotBeMounted).ToList();
            return pathsUsable.Any() ? pathsUsable : null;
        }

        /// <summary>
        /// Any null argument makes this a no-op. Only non-provider locations are passed to the
        /// filter, and each match is converted to the given provider in place instead of being
        /// duplicated.
        /// </summary>
        private static void ReuseUnmanagedMissingLocations(IEnumerable<IDesktopLocation> storedDesktopLocations,
                                                    IList<string> detectedPaths,
                                                    AbstractProviderLoader providerLoader)
        {
            if (storedDesktopLocations == null || detectedPaths == null || providerLoader == null)
            {
                return;
            }

            foreach (var location in storedDesktopLocations.Where(x => x.IsProvider == false).Where(x => IsValidLocationToRemove(x, providerLoader, detectedPaths)))
            {
                location.ConvertToProvider(providerLoader);
            }
        }

        /// <summary>
        /// True only when the location is not already this loader's, its path equals one of the
        /// detected paths, and it is either not a provider or belongs to the network-drive or
        /// removable-drive loader.
        /// </summary>
        private static bool IsValidLocationToRemove(IDesktopLocation location, AbstractProviderLoader providerLoader, IList<string> detectedPaths)
        {
            if (object.Equals(location.Provider, providerLoader))
            {
                return false;
            }

            if (detectedPaths.All(x => Path.IsEqual(x, location.Path) == false))
            {
                return false;
            }

            if (location.IsProvider == true && !(location.Provider is NetworkDriveProviderLoader) && !(location.Provider is RemovableDriveProviderLoader))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Acts only on this loader's locations, and only when the loader sets
        /// RemoveWhenNotExistingOrNoLongerDetected. The first group holds locations that no longer
        /// exist or have a blank path. The second group holds existing ones whose path is no longer
        /// detected; a null or empty detectedPaths puts all of them there. Except keeps the groups
        /// disjoint so nothing is removed twice.
        /// </summary>
        private void RemoveUnavailableDetectedLocations(AbstractProviderLoader providerLoader, IEnumerable<string> detectedPaths)
        {
            var removable = this.StoredDesktopLocations
                           .Where(x => object.Equals(x.Provider, providerLoader))
                           .Where(x => providerLoader.RemoveWhenNotExistingOrNoLongerDetected)
                           .ToList();

            var removableLocations = removable.Where(a => a.Exists() == false || string.IsNullOrWhiteSpace(a.Path) == true)
                                      .ToList();

            var removeInsteadOfMaintain = removable
                           .Where(x => detectedPaths == null || detectedPaths.Any() == false || detectedPaths.All(y => Path.IsEqual(x.Path, y) == false))
                           .Except(removableLocations)
                           .ToList();

            foreach (var location in removableLocations)
            {
                // we do not log debug onetimeonly to get this information from the field and repair with older versions
                Log.ProviderDetection.Info(string.Format("RemoveUnavailableDetectedLocations: {0} is missing", location));
                this.RemoveDesktopLocation(location, true);
            }

            foreach (var location in removeInsteadOfMaintain)
            {
                // we do not log debug onetimeonly to get this information from the field and repair with older versions
                Log.ProviderDetection.Info(string.Format("RemoveUnavailableDetectedLocations: {0} is missing, not enabled, not restricted but detected (Provider calls it missing)", location));
                this.RemoveDesktopLocation(location, true);
            }

            // Independent of the provider: any stored location, except those whose lower-cased
            // path starts with the volume drive letter, is removed when its top level holds an
            // entry named HashedSubPathRoot. Failures in this scan are logged and skipped.
            try
            {
                var locations = this.StoredDesktopLocations.Where(x => x.Path.ToLower().StartsWith(renteviaSettings.VolumeSettings.DriveLetter) == false).ToArray();
                foreach (var location in locations)
                {
                    if (Directory.Exists(location.Path))
                    {
                        var dirInfos = Directory.GetFileSystemEntryInfos(location.Path, false);

                        if (dirInfos.Any(x => x.FileName.ToLower().CaseInsensitiveEquals(renteviaSettings.HashedSubPathRoot) == true))
                        {
                            Log.ProviderDetection.Warn($"Desktop Location {location} contains a 'Rentevia storage folder' (/{renteviaSettings.HashedSubPathRoot}), the location will be removed because Rentevia is running from that location");
                            this.RemoveDesktopLocation(location, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Error("RemoveUnavailableDetectedLocations hashed subpath root check failed, skipped.", ex);
            }
        }

        /// <summary>
        /// Runs in three phases: classify each location, trim over-limit locations in reverse
        /// order, then auto-enable the remaining candidates. Required locations become candidates
        /// whenever they exist and are not trimmed.
        /// </summary>
        private void RefreshLocations(int maxAllowedVisibleLocations, bool isRestricted)
        {
            var customLocationToEnable = new List<IDesktopLocation>();
            // Disable and Enable
            foreach (var location in StoredDesktopLocations)
            {
                var exists = location.Exists();
                if (location.Required == true)
                {
                    if (exists == true)
                    {
                        customLocationToEnable.Add(location);
                    }
                    else // if (exists == false)
                    {
                        if (location.Enabled == true)
                            location.AutoDisable(AutoDisableReason.PathUnavailable);
                    }
                }
                else
                {
                    // Clears a mobile location id that no longer exists in mobileLocationDao, so
                    // stale links do not survive a refresh.
                    if (location.MobileLocationId != null && !mobileLocationDao.MobileLocations.ContainsKey(location.MobileLocationId))
                    {
                        location.MobileLocationId = null;
                    }

                    // A policy disable takes precedence. An enabled, non-whitelisted location
                    // under restriction is disabled even if it would otherwise qualify.
                    if ((isRestricted == true && location.Whitelisted == false) && location.Enabled == true)
                    {
                        location.AutoDisable(AutoDisableReason.PolicyRestriction);
                    }
                    else if (exists == true && location.AutoDisabled == true)
                    {
                        // Counts only currently Enabled locations, not candidates collected
                        // earlier in this loop. Example: with limit 3, two enabled and two
                        // eligible auto-disabled locations, both pass 2 < 3, and the next phase
                        // trims the excess.
                        var enabledCount = this.StoredDesktopLocations.Count(x => x.Enabled);
                        if (enabledCount < maxAllowedVisibleLocations && (location.IsProvider == false || location.Provider.AutoEnableOnDetection == true || location.IsNetworkLocation == true) && ((isRestricted == true && location.Whitelisted == true) || isRestricted == false))
                        {
                            customLocationToEnable.Add(location);
                        }
                    }
                    else if(exists == false && location.Enabled == true)
                    {
                        location.AutoDisable(AutoDisableReason.PathUnavailable);
                    }
                }
            }

            // enable custom locations in reverse order only if we have space left
            foreach (var location in Enumerable.Reverse(StoredDesktopLocations))
            {
                if (location.Required == false)
                {
                    var nowEnabled = location.Enabled || customLocationToEnable.Contains(location);
                    var enabledCount = this.StoredDesktopLocations.Count(x => x.Enabled) + customLocationToEnable.Count;
                    if (nowEnabled && enabledCount > maxAllowedVisibleLocations)
                    {
                        if (customLocationToEnable.Contains(location))
                        {
                            customLocationToEnable.Remove(location);
                        }
                        else
                        {
                            location.AutoDisable(AutoDisableReason.PolicyRestriction);
                        }
                    }
                }
            }

            // enable custom locations
            foreach (var location in customLocationToEnable)
            {
                location.AutoEnable();
            }
        }

        /// <summary>
        /// Checks in this order, and each failure throws a specific exception: the folder exists,
        /// no equal path is stored, the path is not on the volume drive, and it is neither parent
        /// nor child of a stored path. The whitelist check comes after creation because matchers
        /// test a location object; a required match also allows the add.
        /// </summary>
        public void AddCustomDesktopLocation(string path, bool enableDesktopLocation)
        {
            if (!Directory.Exists(path))
                throw new AddDesktopLocationFolderNotFoundException(path);

            if (this.StoredDesktopLocations.Any(x => Path.IsEqual(x.Path, path)))
                throw new AddDesktopLocationFolderAlreadyExistsException(path);

            if (path.StartsWith(renteviaSettings.VolumeSettings.DriveLetter))
                throw new AddDesktopLocationFolderIsOnRenteviaDriveException(path);

            foreach (var location in this.StoredDesktopLocations)
            {
                if (Path.IsParent(path, location.Path))
                    throw new AddDesktopLocationFolderIsParentFolderOfExistingException(path, location.DisplayName);

                if (Path.IsParent(location.Path, path))
                    throw new AddDesktopLocationFolderIsSubFolderOfExistingException(path, location.DisplayName);
            }

            var newLocation = CreateCustomDesktopLocation(path);

            if (HasWhitelistRestrictions() && !whitelistedLocationMatchers.Any(m => m.Matches(newLocation)) && !requiredLocationMatchers.Any(m => m.Matches(newLocation)))
                throw new AddDesktopLocationNotWhitelistedException(path);

            TryAddNewValidDesktopLocation(newLocation, enableDesktopLocation);
        }

        /// <summary>
        /// The location is added before CanEnable, so CanEnable counts it among the stored ones. An
        /// enable failure is logged and a Disable is attempted with its errors swallowed. Added is
        /// raised either way.
        /// </summary>
        private void TryAddNewValidDesktopLocation(IDesktopLocation desktopLocation, bool enableDesktopLocation)
        {
            lock (storedDesktopLocations) storedDesktopLocations.Add(desktopLocation);

            if (enableDesktopLocation && CanEnable(desktopLocation) == true)
            {
                try
                {
                    desktopLocation.Enable();
                }
                catch (Exception exception)
                {
                    Log.ProviderDetection.Warn("DesktopLocationManager.TryAddNewValidDesktopLocation", (desktopLocation, exception));
                    try
                    {
                        desktopLocation.Disable();
                    }
                    catch
                    {
                    }
                }
            }

            this.HandleLocationChanged(new LocationChangedEventArgs(desktopLocation, LocationChangedVerb.Added, false));

            // Handlers are attached only after enabling, so the Enabled change made just above
            // does not reach Location_PropertyChanged for this location.
            desktopLocation.PropertyChanged += Location_PropertyChanged;
            desktopLocation.FileSystemItemChanged += FileSystemItemChangedHandler;

            DesktopLocationActivity.Track(this.StoredDesktopLocations);
        }

        /// <summary>
        /// Returns false when the limit is reached, when another enabled location shares its folder
        /// name or origin, when its path is missing, or when its provider does not auto-enable on
        /// detection. The location itself is already stored but only matches itself if it is
        /// already enabled.
        /// </summary>
        private bool CanEnable(IDesktopLocation location)
        {
            var enabledLocationCount = this.StoredDesktopLocations.Count(x => x.Enabled);
            if (enabledLocationCount >= maxVisibleDesktopLocations)
            {
                return false;
            }

            if (IsValidForVisibile(location, this.StoredDesktopLocations))
            {
                Log.ProviderDetection.Warn("DesktopLocationManager.CanEnable duplicate location found", location);
                return false;
            }

            if (!location.Exists())
            {
                return false;
            }

            if (location.IsProvider && location.Provider.AutoEnableOnDetection == false)
            {
                return false;
            }

            // When MicrosoftTeamsProviderLoader.TryEnableBoundLocationIfRequired returns true,
            // room for two is needed. Example: limit 5 with 4 enabled gives 4 + 1 >= 5, so the
            // result is false.
            if (location.Provider?.GetType() == typeof(MicrosoftTeamsProviderLoader) && MicrosoftTeamsProviderLoader.TryEnableBoundLocationIfRequired(location, this.StoredDesktopLocations))
            {
                if (enabledLocationCount + 1 >= maxVisibleDesktopLocations)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Forwards events from individual locations under the original sender.
        /// </summary>
        private void FileSystemItemChangedHandler(object sender, Fenvivia.Common.IO.FileSystemItemChangedEventArgs e)
        {
            FileSystemItemChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Provider locations are removed only when evenAsProvider is set, and null is ignored.
        /// Removed is raised directly on the UI thread, without HandleLocationChanged, so its
        /// changed flag is always false.
        /// </summary>
        public void RemoveDesktopLocation(IDesktopLocation location, bool evenAsProvider = false)
        {
            if (location != null && (evenAsProvider || !location.IsProvider))
            {
                lock (this.storedDesktopLocations) this.storedDesktopLocations.Remove(location);

                // clean event handler
                location.PropertyChanged -= Location_PropertyChanged;
                location.FileSystemItemChanged -= FileSystemItemChangedHandler;

                DispatcherHelper.InvokeOnUI(() => LocationChanged?.Invoke(this, new LocationChangedEventArgs(location, LocationChangedVerb.Removed, false)));

                DesktopLocationActivity.Track(this.StoredDesktopLocations);
            }
        }

        /// <summary>
        /// True when any enabled location in the list has the same folder name, ignoring case, or
        /// the same origin according to Path.HaveSameOrigin.
        /// </summary>
        private static bool IsValidForVisibile(IDesktopLocation left, IEnumerable<IDesktopLocation> locations)
        {
            return locations.Any(right => right.Enabled && (left.FolderName.CaseInsensitiveEquals(right.FolderName) || Path.HaveSameOrigin(left.Path, right.Path)));
        }

        /// <summary>
        /// Pairwise form used while cleaning stored locations. Both sides must be enabled for a
        /// match.
        /// </summary>
        private static bool IsValidForVisibile(IDesktopLocation left, IDesktopLocation right)
        {
            return left.Enabled && right.Enabled && (left.FolderName.CaseInsensitiveEquals(right.FolderName) || Path.HaveSameOrigin(left.Path, right.Path));
        }

        /// <summary>
        /// The flag is true when either the network state or the named-stream state differs before
        /// and after this change.
        /// </summary>
        private static bool HasAutoDisabledChanged(IList<IDesktopLocation> storedDesktopLocations, LocationChangedEventArgs locationChangedEventArgs)
        {
            var location = locationChangedEventArgs.Location;
            var verb = locationChangedEventArgs.Verb;

            return HasAutoDisabledChanged(storedDesktopLocations, location, verb) || HasAutoDisabledChangedNonDiskNamedStreams(storedDesktopLocations, location, verb);
        }

        /// <summary>
        /// Rebuilds the state before the change. Added and Removed recompute with the location
        /// taken out or put back. Other verbs invert Enabled, and invert AutoDisabled only for auto
        /// verbs. Example: verb Enabled on a location without named streams gives a previous state
        /// of true and a current state of false, so the result is true.
        /// </summary>
        private static bool HasAutoDisabledChangedNonDiskNamedStreams(IList<IDesktopLocation> storedDesktopLocations, IDesktopLocation location, LocationChangedVerb verb)
        {
            bool prevComputation;
            if (verb == LocationChangedVerb.Added || verb == LocationChangedVerb.Removed)
            {
                prevComputation = IsNtFileSystem(TransformDesktopLocationsIfKeyChanged(storedDesktopLocations, location, verb));
            }
            else
            {
                var wasEnabled = !location.Enabled;
                var wasAutoDisabled = verb == LocationChangedVerb.AutoDisabled || verb == LocationChangedVerb.AutoEnabled ? !location.AutoDisabled : location.AutoDisabled;
                prevComputation = IsNtFileSystem(storedDesktopLocations.Except(new[] { location }).ToList()) && IsNtFileSystem(wasEnabled, wasAutoDisabled, location.SupportsNamedStreams);
            }

            var changedComputation = IsNtFileSystem(storedDesktopLocations);

            return prevComputation == changedComputation ? false : true;
        }

        /// <summary>
        /// Non-network locations return false at once. The previous state is combined with OR
        /// because a single network location is enough.
        /// </summary>
        private static bool HasAutoDisabledChanged(IList<IDesktopLocation> storedDesktopLocations, IDesktopLocation location, LocationChangedVerb verb)
        {
            if (location.IsNetworkLocation == false)
            {
                return false;
            }

            bool prevComputation;
            if (verb == LocationChangedVerb.Added || verb == LocationChangedVerb.Removed)
            {
                prevComputation = IsNetworkDrive(TransformDesktopLocationsIfKeyChanged(storedDesktopLocations, location, verb));
            }
            else
            {
                var wasEnabled = !location.Enabled;
                var wasAutoDisabled = verb == LocationChangedVerb.AutoDisabled || verb == LocationChangedVerb.AutoEnabled ? !location.AutoDisabled : location.AutoDisabled;
                prevComputation = IsNetworkDrive(storedDesktopLocations.Except(new[] { location }).ToList()) || IsNetworkDrive(wasEnabled, wasAutoDisabled, location.DriveType);
            }

            var changedComputation = IsNetworkDrive(storedDesktopLocations);

            return prevComputation == changedComputation ? false : true;
        }

        /// <summary>
        /// Reconstructs the list as it was before the change: an added location is excluded and a
        /// removed one is appended again. Other verbs use the list unchanged.
        /// </summary>
        private static IList<IDesktopLocation> TransformDesktopLocationsIfKeyChanged(IList<IDesktopLocation> desktopLocations, IDesktopLocation desktopLocation, LocationChangedVerb locationChangedVerb)
        {
            IList<IDesktopLocation> result;

            switch (locationChangedVerb)
            {
                case LocationChangedVerb.Added:
                    result = desktopLocations.Except(new[] { desktopLocation }).ToList(); // computing before adding
                    break;
                case LocationChangedVerb.Removed:
                    result = desktopLocations.Concat(new[] { desktopLocation }).ToList(); // need to add desktopLocation again for computation
                    break;
                default:
                    result = desktopLocations;     // just compute
                    break;
            }

            return result;
        }

        /// <summary>
        /// Without allStored, only enabled locations with CachedPathExists are searched. A virtual
        /// path matches on its first segment, compared case-insensitively to FolderName; for
        /// example Docs\a.txt matches folder Docs. A physical path matches the first location whose
        /// path is a parent of it or equal to it. Any other descriptor type returns null.
        /// </summary>
        public IDesktopLocation GetDesktopLocationForPath(IPathDescriptor path, bool allStored = false)
        {
            var locations = this.StoredDesktopLocations.Where(x => allStored || (x.Enabled && x.CachedPathExists));

            if (path is VirtualPath)
            {
                var folderName = Path.Split(path.Relative).FirstOrDefault();
                return locations.FirstOrDefault(x => x.FolderName.CaseInsensitiveEquals(folderName));
            }

            if (path is PhysicalPath)
            {
                return locations.FirstOrDefault(x => Path.IsParentOrEqual(x.Path, path.Absolute));
            }

            return null;
        }

        /// <summary>
        /// Converts with pathConverterService, then searches only enabled locations whose path
        /// exists.
        /// </summary>
        public IDesktopLocation GetValidDesktopLocationForVirtualPath(string virtualPath)
        {
            return GetDesktopLocationForPath(this.pathConverterService.ToVirtualPath(virtualPath), false);
        }

        public IDesktopLocation GetValidDesktopLocationForPhysicalPath(string physicalPath)
        {
            return GetDesktopLocationForPath(this.pathConverterService.ToPhysicalPath(physicalPath), false);
        }

        /// <summary>
        /// Null when no enabled location covers the path.
        /// </summary>
        public AbstractProviderLoader GetProviderLoaderForPhysicalPath(string physicalPath)
        {
            var location = GetValidDesktopLocationForPhysicalPath(physicalPath);
            return location?.Provider;
        }

        public AbstractProviderLoader GetProviderLoaderForVirtualPath(string virtualPath)
        {
            var location = GetValidDesktopLocationForVirtualPath(virtualPath);
            return location?.Provider;
        }

        /// <summary>
        /// The location is created but not stored. The same folder-name collision exception can be
        /// thrown.
        /// </summary>
        public IDesktopLocation CreateVirtualDesktopLocationObject(string path)
        {
            return CreateCustomDesktopLocation(path);
        }

        /// <summary>
        /// False when the location is already enabled, when it conflicts with another enabled valid
        /// location by name or origin, or when MicrosoftTeamsProviderLoader reports it bound to one
        /// of them.
        /// </summary>
        public bool CanLocationBeEnabled(IDesktopLocation location)
        {
            if (location.Enabled == true)
            {
                return false;
            }

            if (IsValidForVisibile(location, ValidDesktopLocations.Except(location)))
            {
                return false;
            }

            if (MicrosoftTeamsProviderLoader.IsLocationBound(location, ValidDesktopLocations.Except(location)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Already-disabled locations return false, and so do locations that
        /// MicrosoftTeamsProviderLoader reports bound to another valid location.
        /// </summary>
        public bool CanLocationBeDisabled(IDesktopLocation location)
        {
            if (location.Enabled == false)
            {
                return false;
            }

            if (MicrosoftTeamsProviderLoader.IsLocationBound(location, ValidDesktopLocations.Except(location)))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Writes a snapshot of the set into the settings object and persists it. This runs after
        /// every location property change, every LocationChanged and every settings property
        /// change.
        /// </summary>
        public void SaveAll()
        {
            desktopLocationSettings.StoredDesktopLocations = this.StoredDesktopLocations;
            SettingsStorage.Save(this.desktopLocationSettings);
        }

        /// <summary>
        /// Any property change is saved. Only Enabled changes raise LocationChanged. AutoDisabled
        /// wins over AutoEnabled, which wins over the plain verb; for example an auto-disable sets
        /// Enabled to false with AutoDisabled true, which gives AutoDisabled.
        /// </summary>
        private void Location_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (sender is IDesktopLocation desktopLocation)
            {
                this.SaveAll();

                if (e.PropertyName == nameof(DesktopLocation.Enabled))
                {
                    var verb = desktopLocation.Enabled ? LocationChangedVerb.Enabled : LocationChangedVerb.Disabled;
                    if (desktopLocation.AutoDisabled)
                    {
                        verb = LocationChangedVerb.AutoDisabled;
                    }
                    else if (desktopLocation.AutoEnabled)
                    {
                        verb = LocationChangedVerb.AutoEnabled;
                    }

                    this.HandleLocationChanged(new LocationChangedEventArgs(desktopLocation, verb, false));
                }
            }
        }

        /// <summary>
        /// Clears the flipped flag in three cases: a removable-drive location being added (which is
        /// also disabled) or removed, and an addition under whitelist restrictions of a
        /// non-whitelisted location. New arguments are then raised with the final flag.
        /// </summary>
        private void HandleLocationChanged(LocationChangedEventArgs locationChangedEventArgs)
        {
            var autoDisabledChanged = HasAutoDisabledChanged(StoredDesktopLocations, locationChangedEventArgs);

            if (autoDisabledChanged == true)
            {
                if (locationChangedEventArgs.Location.Provider is RemovableDriveProviderLoader)
                {
                    if (locationChangedEventArgs.Verb == LocationChangedVerb.Added)
                    {
                        locationChangedEventArgs.Location.Disable();
                        autoDisabledChanged = false;
                    }
                    else if (locationChangedEventArgs.Verb == LocationChangedVerb.Removed)
                    {
                        autoDisabledChanged = false;
                    }
                }

                if (HasWhitelistRestrictions() && !locationChangedEventArgs.Location.Whitelisted && locationChangedEventArgs.Verb == LocationChangedVerb.Added)
                {
                    autoDisabledChanged = false;
                }
            }

            var locationChangedEventArgsEx = new LocationChangedEventArgs(locationChangedEventArgs.Location, locationChangedEventArgs.Verb, autoDisabledChanged);

            LocationChanged?.Invoke(this, locationChangedEventArgsEx);
        }

        /// <summary>
        /// Only ResetType.Reset acts. Handlers are detached before the set is cleared so old
        /// locations no longer save or forward events. Auto-refresh is not stopped here.
        /// </summary>
        private void RenteviaSettings_Resetted(object sender, SettingsResetEventArgs e)
        {
            if (e.Type == ResetType.Reset)
            {
                foreach (var location in this.StoredDesktopLocations)
                {
                    location.PropertyChanged -= Location_PropertyChanged;
                    location.FileSystemItemChanged -= FileSystemItemChangedHandler;
                }

                lock (this.storedDesktopLocations) this.storedDesktopLocations.Clear();
                this.desktopLocationSettings.Reset();
            }
        }

        /// <summary>
        /// Runs once under lockerInstance, and later calls return without effect even with
        /// different arguments. Any exception while loading stored settings falls back to defaults.
        /// Policy listening starts only after the instance exists.
        /// </summary>
        [Obsolete("Only LocationService is allowed to initialize DesktopLocationManager.")]
        public static void Init(IRenteviaSettings renteviaSettings, MobileLocationDao mobileLocationDao, IPathConverterService pathConverterService)
        {
            lock (lockerInstance)
            {
                if (instance != null)
                    return;

                Log.ProviderDetection.Info("DesktopLocationManager.Init");

                if (SettingsStorage.AnyStored() == true)
                {
                    Log.ProviderDetection.Info("DesktopLocationManager.Init from Storage");
                    try
                    {
                        instance = IntitFromStorage(renteviaSettings, mobileLocationDao, pathConverterService);
                    }
                    catch (Exception exception)
                    {
                        Log.ProviderDetection.Error("DesktopLocationManager.Init from Storage crashed", exception);
                        instance = InitDefaults(renteviaSettings, mobileLocationDao, pathConverterService);
                    }
                }
                else
                {
                    Log.ProviderDetection.Info("DesktopLocationManager.Init field new");
                    instance = InitDefaults(renteviaSettings, mobileLocationDao, pathConverterService);
                }

                instance.ListenForPolicyChanges();
            }
        }

        /// <summary>
        /// Cleans and saves the stored list before constructing the manager, so the constructor
        /// only sees the cleaned set.
        /// </summary>
        private static DesktopLocationManager IntitFromStorage(IRenteviaSettings renteviaSettings, MobileLocationDao mobileLocationDao, IPathConverterService pathConverterService)
        {
            var desktopLocationSettings = SettingsStorage.Load<DesktopLocationSettings>();
            bool IsNotOnVolumeDrive(IDesktopLocation x) => x.Path.StartsWith(renteviaSettings.VolumeSettings.DriveLetter) == false;
            // Equal entries are dropped, then entries on the volume drive. OrderBy puts
            // non-provider locations first because false sorts before true. The two
            // TransformedDuplicates passes hand duplicates, found first by name or origin and then
            // by case-insensitive path, to DisableLocation.
            var cleanDesktopLocations = desktopLocationSettings.StoredDesktopLocations
                                                 .Distinct()
                                                 .Where(IsNotOnVolumeDrive)
                                                 .OrderBy(x => x.Provider != null)
                                                 .TransformedDuplicates(IsValidForVisibile, DisableLocation, true)
                                                 .TransformedDuplicates((left, right) => string.Equals(left.Path, right.Path, StringComparison.OrdinalIgnoreCase), DisableLocation, true)
                                                 .ToList();
            // A null Path makes the comparison null rather than false, so such entries are
            // skipped. For each remaining location, the first other location that
            // MicrosoftTeamsProviderLoader reports bound to it is disabled.
            foreach (var duplicate in cleanDesktopLocations.Where(x => x.Path?.StartsWith($"{Path.VolumeSeparatorChar}") == false))
            {
                var disabledDuplicate = cleanDesktopLocations.FirstOrDefault(x => x != duplicate && MicrosoftTeamsProviderLoader.AreLocationsBound(duplicate, x));
                if (disabledDuplicate != null)
                {
                    disabledDuplicate.Disable();
                }
            }

            desktopLocationSettings.StoredDesktopLocations = cleanDesktopLocations;
            SettingsStorage.Save(desktopLocationSettings);

            return new DesktopLocationManager(renteviaSettings, desktopLocationSettings, mobileLocationDao, pathConverterService);
        }

        /// <summary>
        /// Returns the same instance so it can serve as the transform passed to
        /// TransformedDuplicates.
        /// </summary>
        internal static IDesktopLocation DisableLocation(IDesktopLocation location)
        {
            location.Disable();
            return location;
        }

        /// <summary>
        /// Starts from fresh settings created by SettingsStorage, so the constructor loop has
        /// whatever locations those settings contain.
        /// </summary>
        private static DesktopLocationManager InitDefaults(IRenteviaSettings renteviaSettings, MobileLocationDao mobileLocationDao, IPathConverterService pathConverterService)
        {
            var desktopLocationSettings = SettingsStorage.Create<DesktopLocationSettings>();
            var desktopLocationManager = new DesktopLocationManager(renteviaSettings, desktopLocationSettings, mobileLocationDao, pathConverterService);

            return desktopLocationManager;
        }

        /// <summary>
        /// From then on, any change to the settings object persists the whole set again.
        /// </summary>
        private void ListenForPolicyChanges()
        {
            desktopLocationSettings.PropertyChanged += DesktopLocationSettings_PropertyChanged;
        }

        private void DesktopLocationSettings_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            this.SaveAll();
        }
    }
}
