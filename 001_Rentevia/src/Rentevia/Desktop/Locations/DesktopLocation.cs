using System;
using System.IO;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Rentevia.Common.IO;
using Rentevia.Desktop.IO;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Directory = Fenvivia.Common.IO.Directory;
using File = Fenvivia.Common.IO.File;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// A folder on this machine whose files the drive shows (and encrypts): either one a provider
    /// loader found, or one the user added. It is stored with the settings; the provider is found
    /// again by its number when the location is loaded. While it is enabled and exists, changes
    /// made to its files outside the drive are reported through FileSystemItemChanged.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class DesktopLocation : SecObservableObject, IDesktopLocation, IDisposable
    {
        private const int NoProvider = -1;

        private AbstractProviderLoader provider;
        [JsonProperty("path")]
        private string path;
        private string folderName;
        private string displayName;
        [JsonProperty("enabled")]
        private bool enabled;
        private bool autoEnabled;
        private bool autoDisabled;
        private AutoDisableReason autoDisableReason;
        private string mobileLocationId;
        private bool onDemandFilesSupported;
        private bool hasAuthFailure;
        private bool? cachedPathExists;
        private FileSystemWatcher watcher;
        private int watcherSuspensions;
        private readonly object watcherLock = new object();

        [JsonConstructor]
        private DesktopLocation()
        {
            ProviderId = NoProvider;
        }

        /// <summary>
        /// A location the user added.
        /// </summary>
        public DesktopLocation(string path, string folderName, string displayName) : this()
        {
            this.path = path;
            this.folderName = folderName;
            this.displayName = displayName;
            RefreshDriveType();
            RefreshNamedStreamSupport();
        }

        /// <summary>
        /// A location a provider loader found.
        /// </summary>
        public DesktopLocation(AbstractProviderLoader providerLoader, string path) : this(path, providerLoader.GetFolderName(path), providerLoader.GetDisplayName(path))
        {
            ConvertToProvider(providerLoader);
            onDemandFilesSupported = providerLoader.GetOnDemandFilesSupported(path);
        }

        public event EventHandler<FileSystemItemChangedEventArgs> FileSystemItemChanged;

        [JsonProperty("providerId")]
        public int ProviderId { get; private set; }

        public AbstractProviderLoader Provider => provider ?? (ProviderId == NoProvider ? null : provider = AbstractProviderLoader.GetProvider(ProviderId));

        public bool IsProvider => Provider != null;

        public string Path
        {
            get { return path; }
            set
            {
                if (Set(() => Path, ref path, value))
                {
                    cachedPathExists = null;
                    RestartWatcher();
                }
            }
        }

        [JsonProperty("folderName")]
        public string FolderName { get { return folderName; } set { Set(() => FolderName, ref folderName, value); } }

        [JsonProperty("displayName")]
        public string DisplayName { get { return displayName; } set { Set(() => DisplayName, ref displayName, value); } }

        public string Name { get { return DisplayName; } set { DisplayName = value; } }

        /// <summary>
        /// The folder new files are written to; some providers keep it apart from the folder shown.
        /// </summary>
        public string WritableRoot => Provider != null && Provider.TryGetWritableRoot(Path, out var writableRoot) ? writableRoot : Path;

        /// <summary>
        /// Setting it is the user's choice: the location is enabled or disabled by hand.
        /// </summary>
        public bool Enabled
        {
            get { return enabled; }
            set
            {
                if (value)
                {
                    Enable();
                }
                else
                {
                    Disable();
                }
            }
        }

        [JsonProperty("autoEnabled")]
        public bool AutoEnabled { get { return autoEnabled; } private set { autoEnabled = value; } }

        [JsonProperty("autoDisabled")]
        public bool AutoDisabled { get { return autoDisabled; } private set { autoDisabled = value; } }

        [JsonProperty("autoDisableReason")]
        public AutoDisableReason AutoDisableReason { get { return autoDisableReason; } private set { autoDisableReason = value; } }

        public bool Required { get; set; }

        public bool Whitelisted { get; set; }

        public bool PathExists => Exists();

        public bool CachedPathExists => cachedPathExists ?? Exists();

        [JsonProperty("onDemandFilesSupported")]
        public bool OnDemandFilesSupported { get { return onDemandFilesSupported; } set { Set(() => OnDemandFilesSupported, ref onDemandFilesSupported, value); } }

        [JsonProperty("driveType")]
        public DriveType DriveType { get; private set; }

        [JsonProperty("supportsNamedStreams")]
        public bool SupportsNamedStreams { get; private set; }

        [JsonProperty("mobileLocationId")]
        public string MobileLocationId { get { return mobileLocationId; } set { Set(() => MobileLocationId, ref mobileLocationId, value); } }

        public bool IsNetworkLocation => DriveType == DriveType.Network || (Path != null && Path.StartsWith(@"\\"));

        public bool ModernFileApiSupported => Provider?.GetModernFileApiSupported(Path) ?? true;

        public bool SupportsSynchronisation => Provider?.SyncStatusEnabled ?? false;

        public bool HasAuthFailure { get { return hasAuthFailure; } set { Set(() => HasAuthFailure, ref hasAuthFailure, value); } }

        public bool Exists()
        {
            bool exists;
            try
            {
                exists = !string.IsNullOrWhiteSpace(Path) && Directory.Exists(Path);
            }
            catch (Exception)
            {
                exists = false;
            }

            cachedPathExists = exists;
            return exists;
        }

        public bool IsValid() => Enabled && CachedPathExists;

        public void Enable() => SetEnabled(true, false, false, AutoDisableReason.None);

        public void Disable() => SetEnabled(false, false, false, AutoDisableReason.None);

        public void AutoEnable() => SetEnabled(true, true, false, AutoDisableReason.None);

        public void AutoDisable(AutoDisableReason reason) => SetEnabled(false, false, true, reason);

        /// <summary>
        /// The flags are set before Enabled is reported, so listeners can tell an automatic change
        /// from the user's.
        /// </summary>
        private void SetEnabled(bool value, bool auto, bool autoOff, AutoDisableReason reason)
        {
            AutoEnabled = auto;
            AutoDisabled = autoOff;
            AutoDisableReason = reason;

            if (enabled != value)
            {
                enabled = value;
                RestartWatcher();
                RaisePropertyChanged(nameof(Enabled));
            }
        }

        /// <summary>
        /// Touching a mapped network drive makes Windows reconnect it; a location that then exists
        /// is enabled, one that does not stays disabled because its path is unavailable.
        /// </summary>
        public void EnableOrReconnect()
        {
            if (Exists())
            {
                Enable();
            }
            else
            {
                AutoDisable(AutoDisableReason.PathUnavailable);
            }
        }

        public void RaiseLocationInitialized()
        {
            RestartWatcher();
        }

        public void UpdateMissingRestriction()
        {
            RefreshDriveType();
            RefreshNamedStreamSupport();
        }

        public string GetRelativePath(string child) => Fenvivia.Common.IO.Path.GetRelativePath(Path, child);

        public bool OwnsLocationFolderHandle(IntPtr locationFolderHandle)
        {
            try
            {
                var handlePath = Alphaleonis.Win32.Filesystem.Path.GetFinalPathNameByHandle(new SafeFileHandle(locationFolderHandle, false));
                return Fenvivia.Common.IO.Path.IsEqual(Fenvivia.Common.IO.Path.WithoutUncExtendedLengthPrefix(handlePath), Path);
            }
            catch (Exception)
            {
                return false;
            }
        }

        public void SuspendDirectoryWatcher()
        {
            lock (watcherLock)
            {
                watcherSuspensions++;
                if (watcher != null)
                {
                    watcher.EnableRaisingEvents = false;
                }
            }
        }

        public void ResumeDirectoryWatcher()
        {
            lock (watcherLock)
            {
                if (watcherSuspensions > 0)
                {
                    watcherSuspensions--;
                }

                if (watcher != null && watcherSuspensions == 0)
                {
                    watcher.EnableRaisingEvents = true;
                }
            }
        }

        /// <summary>
        /// A custom location found again by a provider becomes that provider's location.
        /// </summary>
        public void ConvertToProvider(AbstractProviderLoader providerLoader)
        {
            provider = providerLoader;
            ProviderId = providerLoader?.ProviderId ?? NoProvider;
            RaisePropertyChanged(nameof(Provider));
        }

        public void RefreshDriveType()
        {
            if (Path != null && (DriveType == DriveType.Unknown || Exists()))
            {
                DriveType = DriveUtils.GetDriveType(Path);
            }
        }

        /// <summary>
        /// Named streams need NTFS (or ReFS) under the location.
        /// </summary>
        public void RefreshNamedStreamSupport()
        {
            try
            {
                if (Path != null && Exists() && !Path.StartsWith(@"\\"))
                {
                    var format = new DriveInfo(System.IO.Path.GetPathRoot(Path)).DriveFormat;
                    SupportsNamedStreams = format.Equals("NTFS", StringComparison.OrdinalIgnoreCase) || format.Equals("ReFS", StringComparison.OrdinalIgnoreCase);
                }
            }
            catch (Exception ex)
            {
                Log.ProviderDetection.Warn("DesktopLocation.RefreshNamedStreamSupport", ex);
            }
        }

        public OnDemandState GetOnDemandState(string path, FileSystemEntryInfo info = null)
        {
            if (Provider == null || !OnDemandFilesSupported)
            {
                return OnDemandState.Local;
            }

            info = info ?? File.GetFileSystemEntryInfo(path);
            return info.IsDirectory ? Provider.GetOnDemandStateOfDirectory(path) : Provider.GetOnDemandStateOfFile(path, info);
        }

        /// <summary>
        /// Watches the folder while the location is enabled and exists.
        /// </summary>
        private void RestartWatcher()
        {
            lock (watcherLock)
            {
                watcher?.Dispose();
                watcher = null;

                if (!Enabled || !Exists())
                {
                    return;
                }

                try
                {
                    watcher = new FileSystemWatcher(Path)
                    {
                        IncludeSubdirectories = true,
                        NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.LastWrite | NotifyFilters.Size
                    };
                    watcher.Created += (s, e) => OnItemChanged(FileSystemItemChangedType.Created, e.FullPath);
                    watcher.Deleted += (s, e) => OnItemChanged(FileSystemItemChangedType.Deleted, e.FullPath);
                    watcher.Changed += (s, e) => OnItemChanged(FileSystemItemChangedType.Changed, e.FullPath);
                    watcher.Renamed += (s, e) =>
                    {
                        OnItemChanged(FileSystemItemChangedType.Deleted, e.OldFullPath);
                        OnItemChanged(FileSystemItemChangedType.Created, e.FullPath);
                    };
                    watcher.EnableRaisingEvents = watcherSuspensions == 0;
                }
                catch (Exception ex)
                {
                    Log.ProviderDetection.Warn("DesktopLocation could not watch " + Path, ex);
                    watcher = null;
                }
            }
        }

        private void OnItemChanged(FileSystemItemChangedType type, string physicalPath)
        {
            bool? isDirectory = type == FileSystemItemChangedType.Deleted ? (bool?)null : Directory.Exists(physicalPath);
            FileSystemItemChanged?.Invoke(this, new FileSystemItemChangedEventArgs(type, physicalPath, isDirectory));
        }

        public void Dispose()
        {
            lock (watcherLock)
            {
                watcher?.Dispose();
                watcher = null;
            }
        }

        public override string ToString() => $"{DisplayName} ({Path})";
    }
}
