using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Common;
using Rentevia.Desktop.IO;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Desktop.Locations
{
    /// <summary>
    /// Base of every provider loader: a loader finds the sync folders of one cloud client on this
    /// machine and says what the program may do inside them. One instance of each loader class of
    /// the program is created on first use and shared.
    /// </summary>
    public abstract class AbstractProviderLoader
    {
        /// <summary>
        /// Identifies a provider by the number stored with its locations and its display name.
        /// </summary>
        public sealed class Identifier
        {
            public Identifier(int providerId, string name)
            {
                ProviderId = providerId;
                Name = name;
            }

            public int ProviderId { get; }

            public string Name { get; }

            public override string ToString() => Name;
        }

        /// <summary>
        /// Order in which the providers' locations are detected and activated, highest first.
        /// </summary>
        public enum Priority
        {
            VeryLow,
            Low,
            Normal,
            High,
            VeryHigh
        }

        /// <summary>
        /// The identifiers of all providers. The numbers are stored with the locations, so they must
        /// not change.
        /// </summary>
        public static class ProviderIds
        {
            public static readonly Identifier Dropbox = new Identifier(1, "Dropbox");
            public static readonly Identifier BoxSync = new Identifier(2, "Box Sync");
            public static readonly Identifier BoxDrive = new Identifier(3, "Box Drive");
            public static readonly Identifier GoogleDrive = new Identifier(4, "Google Drive");
            public static readonly Identifier GoogleDriveFileStream = new Identifier(5, "Google Drive File Stream");
            public static readonly Identifier SugarSync = new Identifier(6, "SugarSync");
            public static readonly Identifier OneDrive = new Identifier(7, "OneDrive");
            public static readonly Identifier OneDriveForBusiness = new Identifier(8, "OneDrive for Business");
            public static readonly Identifier SharePoint = new Identifier(9, "SharePoint");
            public static readonly Identifier MicrosoftTeams = new Identifier(10, "Microsoft Teams");
            public static readonly Identifier HiDrive = new Identifier(11, "HiDrive");
            public static readonly Identifier SpiderOak = new Identifier(12, "SpiderOak");
            public static readonly Identifier Storegate = new Identifier(13, "Storegate");
            public static readonly Identifier MagentaCLOUD = new Identifier(14, "MagentaCLOUD");
            public static readonly Identifier MagentaCloud = MagentaCLOUD;
            public static readonly Identifier Webde = new Identifier(15, "WEB.DE Cloud");
            public static readonly Identifier ICloud = new Identifier(16, "iCloud Drive");
            public static readonly Identifier iCloud = ICloud;
            public static readonly Identifier CloudMe = new Identifier(17, "CloudMe");
            public static readonly Identifier Livedrive = new Identifier(18, "Livedrive");
            public static readonly Identifier YandexDisk = new Identifier(19, "Yandex.Disk");
            public static readonly Identifier AmazonDrive = new Identifier(20, "Amazon Drive");
            public static readonly Identifier HubiC = new Identifier(21, "hubiC");
            public static readonly Identifier Nutstore = new Identifier(22, "Nutstore");
            public static readonly Identifier OwnCloud = new Identifier(23, "ownCloud");
            public static readonly Identifier NextCloud = new Identifier(24, "Nextcloud");
            public static readonly Identifier EgnyteConnect = new Identifier(25, "Egnyte Connect");
            public static readonly Identifier ExpanDrive = new Identifier(26, "ExpanDrive");
            public static readonly Identifier MountainDuck = new Identifier(27, "Mountain Duck");
            public static readonly Identifier CloudBerry = new Identifier(28, "CloudBerry Drive");
            public static readonly Identifier IONOSHiDrive = new Identifier(29, "IONOS HiDrive");
            public static readonly Identifier LeitzCloud = new Identifier(30, "leitz cloud");
            public static readonly Identifier GMXCloud = new Identifier(31, "GMX Cloud");
            public static readonly Identifier PCloud = new Identifier(32, "pCloud Drive");
            public static readonly Identifier pCloud = PCloud;
            public static readonly Identifier NetworkDrive = new Identifier(33, "Network Drive");
            public static readonly Identifier RemovableDrive = new Identifier(34, "Removable Drive");
        }

        private static readonly object ProvidersLock = new object();

        private static List<AbstractProviderLoader> providers;

        /// <summary>
        /// The local application data folder, where most clients keep their configuration.
        /// </summary>
        public static string LocalApplicationDataPath => Directory.GetSpecialDirectory(SpecialFolder.LocalApplicationData);

        /// <summary>
        /// One instance of every loader class in the program, highest activation priority first.
        /// </summary>
        public static IEnumerable<AbstractProviderLoader> GetProviders()
        {
            lock (ProvidersLock)
            {
                if (providers == null)
                {
                    providers = ReflectionUtils.GetInstancesOfType<AbstractProviderLoader>()
                        .OrderByDescending(p => p.ActivationPriority)
                        .ToList();
                }

                return providers.ToList();
            }
        }

        public static T GetProvider<T>() where T : AbstractProviderLoader
        {
            return GetProviders().OfType<T>().FirstOrDefault(p => p.GetType() == typeof(T));
        }

        /// <summary>
        /// The loader stored locations name by their provider number, or null.
        /// </summary>
        public static AbstractProviderLoader GetProvider(int providerId)
        {
            return GetProviders().FirstOrDefault(p => p.ProviderId == providerId);
        }

        public abstract Identifier Ids { get; }

        public virtual int ProviderId => Ids.ProviderId;

        protected virtual string Name => Ids.Name;

        /// <summary>
        /// The shell extension handlers (CLSIDs) the program's .config names for this provider.
        /// </summary>
        public IList<string> IconHandlersSync => Fenvivia.Common.Configuration.IconHandlersSync.TryGetValue(Name, out var handlers) ? handlers : null;

        public IList<string> IconHandlersFail => Fenvivia.Common.Configuration.IconHandlersFail.TryGetValue(Name, out var handlers) ? handlers : null;

        public IList<string> ContextMenuHandlers => Fenvivia.Common.Configuration.ContextMenuHandlers.TryGetValue(Name, out var handlers) ? handlers : null;

        public virtual Priority ActivationPriority => Priority.Normal;

        public virtual AuthenticatorType StorageType => AuthenticatorType.WebDavAdvanced;

        public abstract bool SyncStatusEnabled { get; }

        public abstract bool SupportsMultipleLocations { get; }

        /// <summary>
        /// Detection may take long (e.g. network), so the first refresh at start skips it.
        /// </summary>
        public virtual bool LongDetectionTime => false;

        public virtual bool RemoveWhenNotExistingOrNoLongerDetected => true;

        public virtual bool RemoveWhenNotExisting => true;

        public virtual bool AutoEnableOnDetection => true;

        public virtual bool MobileLocationLinkSupported => false;

        public virtual bool ShareSecurePublicLinkSupported => false;

        public virtual bool DownloadOnDemandFilesSupported => false;

        public virtual bool UsesSync => SyncStatusEnabled;

        /// <summary>
        /// The folders of this provider on this machine; null when none is found.
        /// </summary>
        public abstract List<string> GetPaths();

        /// <summary>
        /// True when the provider's sync client is running (assumed when no check is known).
        /// </summary>
        public virtual bool IsSyncAppRunning()
        {
            return true;
        }

        public string GetName() => Name;

        public virtual string GetName(string path) => Name;

        public string GetDisplayName() => Name;

        public virtual string GetDisplayName(string path) => GetName(path);

        /// <summary>
        /// The name of the location's folder on the drive: the display name without the characters
        /// a file name cannot hold.
        /// </summary>
        public virtual string GetFolderName(string path) => Path.ReplaceInvalidFilenameChars(GetDisplayName(path), '-').Trim();

        public virtual bool TryGetBusinessName(string path, out string businessName)
        {
            businessName = null;
            return false;
        }

        public virtual bool TryGetWritableRoot(string path, out string writableRoot)
        {
            writableRoot = null;
            return false;
        }

        protected virtual string GetVirtualDesktopIniContentString() => null;

        /// <summary>
        /// The desktop.ini the drive shows in the location's folder; null for none.
        /// </summary>
        public virtual byte[] GetVirtualDesktopIniContent() => GetVirtualDesktopIniContentString()?.GetBytes();

        public virtual bool GetOnDemandFilesSupported(string path) => false;

        public virtual bool GetModernFileApiSupported(string path) => true;

        public virtual OnDemandState GetOnDemandStateOfFile(string path, FileSystemEntryInfo info) => OnDemandState.Local;

        public virtual OnDemandState GetOnDemandStateOfDirectory(string path) => OnDemandState.Local;

        public virtual void OnFileCreated(string path)
        {
        }

        public virtual void OnFileOpened(string path)
        {
        }

        public virtual void ThrowIfEncryptionIsNotPossible(string absoluteVirtualPath)
        {
        }

        public virtual void ThrowIfEncryptedCreationIsNotPossible(string absoluteVirtualPath)
        {
        }

        public virtual void ThrowIfDecryptionIsNotPossible(string absoluteVirtualPath)
        {
        }

        public virtual void ThrowIfFilenameEncryptionIsNotPossible(string absoluteVirtualPath)
        {
        }

        public virtual void ThrowIfFilenameDecryptionIsNotPossible(string absoluteVirtualPath)
        {
        }

        public virtual void ThrowIfManagePermissionsIsNotPossible(string absoluteVirtualPath)
        {
        }

        public virtual void ThrowIfCreationIsNotPossible(string absoluteVirtualPath)
        {
        }

        public override string ToString() => Name;
    }
}
