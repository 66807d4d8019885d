namespace Rentevia.FileSystem
{
    using Core;
    using Common.Extensions;
    using Common.IO;
    using Common.Tracing;
    using Common.Types;
    using IO;
    using Resources;
    using Resources.Exceptions;
    using Session;
    using Alphaleonis.Win32.Filesystem;
    using CallbackFS;
    using Core.Exceptions;
    using Core.IKeyServer;
    using Core.ISessions;
    using Core.ISessions.ISettings;
    using Core.IUserManagment;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Threading;
    using Utils;
    using Rentevia.Common;

    /// <summary>
    /// This represent a volume.
    /// </summary>
    public class Volume : Core.IFileSystem.AbstractVolume
    {
        private static readonly object ChangeStorageLock = new object();

        /// <summary>
        /// Version of the volume.
        /// </summary>
        public int Version = 1;

        /// <summary>
        /// Gets or sets the mounted callback file system.
        /// </summary>
        public SecCallbackFileSystem SecCbfs;

        /// <summary>
        /// Gets or sets the watcher.
        /// </summary>
        public VolumeWatcher Watcher;

        /// <summary>
        /// Cache cleared thread.
        /// </summary>
        private Thread cacheClearer;

        /// <summary>
        /// Gets or sets the keyholders of the virtual drive.
        /// </summary>
        private List<IKeyHolder> keyHolders;

        /// <summary>
        /// The is mounted.
        /// </summary>
        private bool isMounted;

        /// <summary>
        /// The file system notification occurred.
        /// </summary>
        private FileSystemNotificationHandler fileSystemNotificationOccurred;

        /// <summary>
        /// The on mount.
        /// </summary>
        private EventHandler onMount;

        /// <summary>
        /// The on unmount.
        /// </summary>
        private EventHandler onUnmount;

        /// <summary>
        /// The settings.
        /// </summary>
        private IVolumeSettings settings;

        /// <summary>
        /// The root folder settings.
        /// </summary>
        private IRootFolderSettings rootFolderSettings;

        /// <summary>
        /// The encryption serivce
        /// </summary>
        private IEncryptionService encryptionService;

        /// <summary>
        /// The ueser serivce.
        /// </summary>
        private IUserService userService;
        
        /// <summary>
        /// The plain text file creating.
        /// </summary>
        private Func<string, string, bool> plainTextFileCreating;

        /// <summary>
        /// The current user.
        /// </summary>
        private IUser current;

        private AbstractKeyServer keyServer;

        /// <summary>
        /// Initializes a new instance of the <see cref="Volume"/> class.
        /// </summary>
        public Volume(IVolumeSettings volumeSettings, IRootFolderSettings rootFolderSettings, IEncryptionService encryptionSerivce, IUserService userService, List<IKeyHolder> keyHolders, IUser current, AbstractKeyServer keyServer)
            : base()
        {
            this.Settings = volumeSettings;
            this.RootFolderSettings = rootFolderSettings;
            this.EncryptionService = encryptionSerivce;
            this.UserService = userService;
            this.KeyHolders = keyHolders;
            this.Current = current;
            this.KeyServer = keyServer;

            // Header defaults are set once here and again below whenever block size or algorithm
            // changes, so new files always use the current settings.
            this.EncryptionService.SetDefaultHeaderValues(this.Settings.EncryptionAlgorithm.KeySize, this.Settings.BlockSize);

            this.Settings.PropertyChanged += (a, b) =>
                {
                    if (b.PropertyName == this.GetPropertyName(() => this.Settings.BlockSize) ||
                         b.PropertyName == this.GetPropertyName(() => this.Settings.EncryptionAlgorithm))
                    {
                        this.EncryptionService.SetDefaultHeaderValues(this.Settings.EncryptionAlgorithm.KeySize, this.Settings.BlockSize);
                    }
                    else if (b.PropertyName == this.GetPropertyName(() => this.Settings.FileNameEncryptionEnabled))
                    {
                        // Only the file-name encryption flag triggers saving the global settings;
                        // other property changes are not saved here.
                        GlobalSettings.Default.Save();
                    }
                };
        }

        /// <summary>
        /// Gets or sets the settings.
        /// </summary>
        public IVolumeSettings Settings
        {
            get
            {
                return this.settings;
            }

            set
            {
                this.settings = value;
            }
        }

        /// <summary>
        /// Gets or sets root folder settings.
        /// </summary>
        public IRootFolderSettings RootFolderSettings
        {
            get
            {
                return this.rootFolderSettings;
            }

            set
            {
                this.rootFolderSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the encryption service.
        /// </summary>
        public IEncryptionService EncryptionService
        {
            get
            {
                return this.encryptionService;
            }

            set
            {
                this.encryptionService = value;
            }
        }

        /// <summary>
        /// Gets or sets user service.
        /// </summary>
        public IUserService UserService
        {
            get
            {
                return this.userService;
            }

            set
            {
                this.userService = value;
            }
        }

        /// <inherits />
        public override Func<string, string, bool> PlainTextFileCreating
        {
            get
            {
                return this.plainTextFileCreating;
            }

            set
            {
                this.plainTextFileCreating = value;
            }
        }

        /// <summary>
        /// Gets the keyholders.
        /// </summary>
        public override List<IKeyHolder> KeyHolders
        {
            get
            {
                return this.keyHolders;
            }

            // The first assignment keeps the given list instance. Later assignments change that
            // list in place, adding unknown ids and dropping ids not in the new list, so
            // references already handed out see the update.
            set
            {
                if (this.keyHolders == null)
                {
                    this.keyHolders = value;
                }
                else
                {
                    foreach (var keyholder in value.Where(e => this.keyHolders.FirstOrDefault(s => s.Id == e.Id) == null))
                    {
                        this.keyHolders.Add(keyholder);
                    }

                    this.keyHolders.RemoveAll(a => !(from z in value select z.Id).Contains(a.Id));
                }

                if (this.keyHolders != null && this.SecCbfs != null)
                {
                    // Pushes the merged list into the mounted file system so that new opens use
                    // the current key holders.
                    this.SecCbfs.SetKeyHolders(this.keyHolders);
                }
            }
        }

        /// <inherits />
        public override bool IsMounted
        {
            get
            {
                return this.isMounted;
            }

            set
            {
                this.Set(() => this.IsMounted, ref this.isMounted, value);
            }
        }

        public IUser Current
        {
            get
            {
                return this.current;
            }

            set
            {
                this.current = value;
            }
        }

        public AbstractKeyServer KeyServer
        {
            get
            {
                return this.keyServer;
            }

            set
            {
                this.keyServer = value;
            }
        }

        /// <inheritdoc />
        public override void Mount()
        {
            this.Mount(false);
        }

        /// <summary>
        /// Mounts this volume.
        /// Checks the drive letter, starts mount as thread and waits up to 5min until after initialization error or successful mount
        /// </summary>
        /// <param name="openOnSuccess">
        /// The open On Success.
        /// </param>
        /// <exception cref="DriveLetterInUseException">
        /// Drive letter already in use.
        /// </exception>
        /// <exception cref="MountTimedOutException">
        /// Mounting result reached time out.
        /// </exception>
        /// <exception cref="GeneralMountException">
        /// The general mount exception.
        /// </exception>
        public void Mount(bool openOnSuccess)
        {
            using (new TraceLogicalOperationScope("Mounting volume", "Mounting"))
            {
                try
                {
                    TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Creating new CallbackFileSystem instance for mounting...", 0);

                    // check if drive letter is in use, due to performence issues the needed method for drive letter generation
                    // from outside/in Directory isn't used since it might take minutes instead of seconds (but reverse choosing drive letter might cause trouble)
                    var existingDriveLetters = new List<string>();
                    foreach (var drive in System.IO.DriveInfo.GetDrives())
                    {
                        existingDriveLetters.Add(drive.Name.Substring(0, 1).ToLower());
                    }

                    // Compares only the first character of each drive name with the configured
                    // letter after stripping ':', so "E:" and "e" both match drive "E:\".
                    if (existingDriveLetters.Contains(this.Settings.DriveLetter.Replace(":", string.Empty).ToLower()))
                    {
                        throw new DriveLetterInUseException();
                    }

                    // MountAsFixedEnabled takes priority over the drive type derived from the root
                    // folder settings.
                    var combinedStorageType = this.Settings.MountAsFixedEnabled
                        ? CombinedDriveType.Fixed
                        : this.RootFolderSettings.CombinedDriveType;

                    // create new instance if not already done
                    if (this.SecCbfs == null)
                    {
                        this.SecCbfs = new SecCallbackFileSystem(this, this.EncryptionService, this.UserService, this.KeyHolders, this.Current, this.KeyServer);
                        this.SecCbfs.FileSystemNotificationOccurred += this.FileSystemNotification;
                        this.SecCbfs.OnMount += this.Mounted;
                        this.SecCbfs.OnUnmount += this.Unmounted;
                        this.SecCbfs.PlainTextFileCreating = this.MayCreatePlainTextFile;
                    }

                    // set properties
                    this.SecCbfs.CallAllOpenCloseCallbacks = true;
                    this.SecCbfs.CaseSensitiveFileNames = true;
                    // Callbacks are serialised and parallel processing is disabled together, so
                    // this class and SecCallbackFileSystem handle one callback at a time.
                    this.SecCbfs.SerializeCallbacks = true;
                    this.SecCbfs.ParallelProcessingAllowed = false;
                    this.SecCbfs.UseFileCreationFlags = true;
                    // One configuration flag turns the file, metadata and nonexistent-file caches
                    // on or off together.
                    var useCache = Rentevia.Core.Configuration.Instance.UseCache;
                    this.SecCbfs.FileCacheEnabled = useCache;
                    this.SecCbfs.MetaDataCacheEnabled = useCache;
                    this.SecCbfs.NonexistentFilesCacheEnabled = useCache;

                    // set storage type
                    TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Mount as " + Utils.Cbfs.GetHumanReadableStorageCharacteristics(combinedStorageType), 0);
                    // Set before the PnP check below, which overrides it to 0 when a local PnP
                    // storage is used.
                    this.SecCbfs.StorageCharacteristics = Utils.Cbfs.StorageTypeCharacteristics[combinedStorageType];

                    // use a local PnP storage when mounting for all users in the mount manager
                    var useLocalPnp = !EnvironmentUtils.BelowEight && this.Settings.MountForAllUsersEnabled &&
                                      this.Settings.MountInMountManagerEnabeld;
                    if (useLocalPnp)
                    {
                        this.SecCbfs.StorageType = CallbackFS.CbFsStorageType.stDiskPnP;
                        this.SecCbfs.StorageCharacteristics = 0;
                    }

                    // Create storage instance, mount media and create mounting points.
                    // Since SecCbfs.CreateStorage might take 2-3minutes, it's started as a thread, see below
                    var mountThread = new System.Threading.Thread(this.MountAsThread);
                    mountThread.Start();
                    var start = DateTime.Now;
                    // Busy-waits on the mount thread without sleeping, so this thread keeps a core
                    // busy until mounting finishes or the timeout is reached.
                    while (mountThread.IsAlive)
                    {
                        var end = start.AddMilliseconds(5 * 60 * 1000); // 5min timeout, normal mounting takes only seconds, if HD is VERY busy (and no InitTimeout Error) 
                        if (end < DateTime.Now)
                        {
                            // The storage may already be partly created when the thread is
                            // aborted; MountTimedOutException then reaches the catch below, which
                            // unmounts only if the Mounted callback already set IsMounted.
                            mountThread.Abort();
                            TraceSourceExtensions.TraceError(TraceConfig.Default, "Timeout! No mounting result got. (5min)", 0);
                            throw new MountTimedOutException();
                        }
                    }

                    // if mounting via thread sets false because something went wrong during storage or media mounting (eg. removed the USB stick and then mount)
                    if (!this.SecCbfs.StoragePresent)
                    {
                        TraceSourceExtensions.TraceError(TraceConfig.Default, "Information, why mounting failed: No ISO8584 - Image found!", 0);
                        if (useLocalPnp)
                        {
                            throw new MountAsPnpFailedException();
                        }

                        // unknown error
                        throw new GeneralMountException();
                    }

                    TraceSourceExtensions.TraceVerbose(
                        TraceConfig.Default,
                        string.Format(
                            "Creating mounting point: type==={0}, mount for all accounts==={1}, mount in mountmanager==={2}",
                            combinedStorageType,
                            this.Settings.MountForAllUsersEnabled,
                            this.Settings.MountInMountManagerEnabeld),
                        0);
                    var mountingPointFlags = Utils.Cbfs.CalcValidMountPointFlags(combinedStorageType, this.Settings.MountForAllUsersEnabled, this.Settings.MountInMountManagerEnabeld);
                    var mountingPoint = this.Settings.DriveLetter;

                    // For a network drive the mount point takes the form "X:\MACHINE\Label", and
                    // network caching is switched on for FileCache.
                    if (combinedStorageType == CombinedDriveType.Network)
                    {
                        mountingPoint = this.Settings.DriveLetter + "\\" + System.Environment.MachineName + "\\" + this.Settings.Label;
                        FileCache.Current.PerformNetworkCaching = true;
                    }

                    this.SecCbfs.AddMountingPoint(mountingPoint, mountingPointFlags, null);

                    // create for elevated user which is not logged in, because an four eye principal user login will trigger a new windows login session
                    var elevatedUserCreated = AuthIdHelper.HasElevatedUser();
                    // With all-users mounting the first mount point already covers every session.
                    // Otherwise the elevated user, who runs in a separate logon session, needs its
                    // own point, and failing to add it does not fail the mount.
                    if (!this.Settings.MountForAllUsersEnabled)
                    {
                        if (elevatedUserCreated)
                        {
                            // add for elevated user
                            try
                            {
                                // note: if system is in sleep and mounting of this process is in sleep, authenticationid can't be gathered for int elevateduser until resume
                                var elevatedUserAuthenticationId = AuthIdHelper.GetElevatedUserAuthenticationId();
                                this.SecCbfs.AddMountingPoint(mountingPoint, mountingPointFlags, elevatedUserAuthenticationId);
                            }
                            catch (Exception ex)
                            {
                                TraceSourceExtensions.TraceException(TraceConfig.Default, "Could not add mounting point for elevated user", ex, 0);
                            }
                        }
                    }

                    // create file watcher
                    TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Creating volume watcher...", 0);
                    if (this.Watcher == null)
                    {
                        this.Watcher = new VolumeWatcher(this);
                    }

                    // starts file watcher
                    TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Setting up file watcher...", 0);
                    this.Watcher.EnableRaisingEvents = true;

                    // start cache clearer
                    TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Setting up cache clearer...", 0);
                    // A background thread, so it does not keep the process alive; Unmount aborts
                    // it.
                    this.cacheClearer = new Thread(this.CacheClear) { IsBackground = true };

                    TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Starting cache clearer...", 0);
                    this.cacheClearer.Start();

                    // start namecache update
                    if (Rentevia.FileSystem.FilenameCipher.ClearNameCacheThread == null)
                    {
                        var clearNameCacheThread = new System.Threading.Thread(new System.Threading.ThreadStart(Rentevia.FileSystem.FilenameCipher.ClearNameCache));
                        clearNameCacheThread.IsBackground = true;
                        Rentevia.FileSystem.FilenameCipher.ClearNameCacheThread = clearNameCacheThread;
                        Rentevia.FileSystem.FilenameCipher.ClearNameCacheThread.Start();
                    }
                    
                    // set default icon
                    RegistryUtils.SetDefaultDriveIcon(this.Settings.DriveLetter, IOUtils.Combine(EnvironmentUtils.GetAssemblyFolder(), "Rentevia.Volume.ico"));
                }
                catch (Exception ex)
                {
                    TraceSourceExtensions.TraceException(TraceConfig.Default, "Error while mounting volume", ex, 0);

                    // try to unmount volume since something went wrong
                    if (this.IsMounted)
                    {
                        this.Unmount();
                    }

                    // remove default icon, drive letters may be re-used which may result in missing drive icons
                    RegistryUtils.UnsetDefaultDriveIcon(IOUtils.Combine(EnvironmentUtils.GetAssemblyFolder(), "Rentevia.Volume.ico"));

                    // The icon is unset and the exception rethrown; the finally block below still
                    // runs but does nothing unless IsMounted is true.
                    throw;
                }
                finally
                {
                    // This finally also runs after a failed mount, so every step here checks
                    // IsMounted first.
                    if (this.IsMounted)
                    {
                        if (openOnSuccess)
                        {
                            Process.Start("explorer", this.Settings.DriveLetter);
                        }
                    }

                    // copy introduction
                    if (this.IsMounted && !this.Settings.IntroductionCopied)
                    {
                        try
                        {
                            var userFilePath = IOUtils.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "AxCrypt", "user.axx");
                            var fileExists = System.IO.File.Exists(userFilePath);

                            // The introduction is copied only if the user.axx file exists in
                            // LocalApplicationData. IntroductionCopied is set before copying, so a
                            // copy that fails partway is not retried on the next mount.
                            if (fileExists)
                            {
                                // the first time, a default introduction already exists into existing volumes!
                                this.Settings.IntroductionCopied = true;

                                var sourceFile = IOUtils.Combine(EnvironmentUtils.GetAssemblyFolder(), "Introduction.rtf");
                                foreach (var directory in Alphaleonis.Win32.Filesystem.Directory.GetDirectories(this.Settings.DriveLetter + "\\"))
                                {
                                    var newFile = IOUtils.Combine(directory, "Introduction.rtf");
                                    // File.Copy does not overwrite; an existing Introduction.rtf
                                    // throws, and the catch below ends the loop for the remaining
                                    // folders.
                                    System.IO.File.Copy(sourceFile, newFile);
                                    this.EncryptItem(newFile);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // Ignore introduction error because it could fail on network drives (in combination with key decryption dialog and windows dlls)
                            TraceSourceExtensions.TraceException(TraceConfig.Default, ex, 0);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Unmounts this virtual drive.
        /// </summary>
        public override void Unmount()
        {
            // write event log
            Console.Error.Write("TelreVio.FileSystem.Volume - User unmounted volume " + this.Settings.DriveLetter);

            // remove default icon
            RegistryUtils.UnsetDefaultDriveIcon(IOUtils.Combine(EnvironmentUtils.GetAssemblyFolder(), "Rentevia.Volume.ico"));

            // The icon is removed even when the volume is not mounted; everything below requires
            // IsMounted.
            if (!this.IsMounted)
            {
                // volume is not mounted: do nothing
            }
            else
            {
                // abort cachecleaner thread
                if (this.cacheClearer != null)
                {
                    this.cacheClearer.Abort();
                }

                // remove mountpoints
                if (this.SecCbfs.Active)
                {
                    // Mounting points are deleted from the highest index down, so the indices
                    // still to be deleted stay valid as points are removed.
                    for (var i = this.SecCbfs.GetMountingPointCount() - 1; i >= 0; i--)
                    {
                        this.SecCbfs.DeleteMountingPoint(i);
                    }

                    // The media is unmounted only while the file system is active; the storage
                    // itself is deleted only if present. Either check may fail on its own after a
                    // partial mount.
                    this.SecCbfs.UnmountMedia(true);
                }

                if (this.SecCbfs.StoragePresent)
                {
                    this.SecCbfs.DeleteStorage(true);
                }

                if (this.Watcher != null)
                {
                    this.Watcher.EnableRaisingEvents = false;
                }
            }
        }

        /// <inherits />
        public override string GetPath(string path)
        {
            // Drops the first two characters of the incoming path before resolving it; a path
            // shorter than two characters makes Substring throw.
            path = path.Substring(2);

            return this.SecCbfs.GetPath(path);
        }

        /// <inherits />
        public override bool IsEncryptedFile(string path, List<IKeyHolder> keyHolders, IUser user)
        {
            try
            {
                // Only ReadAttributes access is requested, enough to read the header state. Any
                // failure, including a missing file, is reported as not encrypted.
                using (var secItem = SecItem.Get(this.GetPath(path), FileMode.Open, FileSystemRights.ReadAttributes, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, false, this.encryptionService, this.userService, keyHolders, user, this.keyServer))
                {
                    var result = secItem.IsEncrypted;
                    return result;
                }
            }
            catch (Exception)
            {
                // silent try
                return false;
            }
        }

        /// <inherits />
        public override string GetVirtualPath(string physicalPath)
        {
            IRootFolder matchingRootFolder = null;
            // The first root folder whose path is a prefix wins, so when one root path is a prefix
            // of another, list order decides the match.
            foreach (var rootFolder in this.RootFolderSettings.RootFolders)
            {
                if (physicalPath.StartsWith(rootFolder.Path))
                {
                    matchingRootFolder = rootFolder;
                    break;
                }
            }

            if (matchingRootFolder == null)
            {
                throw new System.IO.FileNotFoundException();
            }

            // Replace removes every occurrence of the root path, not only the leading one.
            var relativePath = physicalPath.Replace(matchingRootFolder.Path, string.Empty);
            relativePath = FilenameCipher.DecodePath(relativePath, this.KeyHolders, this.EncryptionService);

            // Example: root "C:\Cloud\Box" named "Box" and physical "C:\Cloud\Box\<enc>" give
            // "\Box\<decoded>".
            relativePath = System.IO.Path.DirectorySeparatorChar + IOUtils.Combine(matchingRootFolder.FolderName, relativePath);
            return relativePath;
        }

        /// <inherits />
        public override List<string> GetShareIds(string realPath, List<IKeyHolder> keyHolders, IUser user, bool verifyAccess)
        {
            // With verifyAccess, read access is requested so that opening the item fails for users
            // who cannot read it; otherwise attribute access is enough to read the key holder ids.
            var access = verifyAccess ? FileSystemRights.Read | FileSystemRights.Synchronize : FileSystemRights.ReadAttributes;
            using (var secItem = SecItem.Get(realPath, FileMode.Open, access, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, false, this.encryptionService, this.userService, keyHolders, user, this.keyServer))
            {
                return secItem.GetKeyHolderIds();
            }
        }

        /// <inherits />
        public override bool IsFileNameEncrypted(string path)
        {
            // now that filenames are always encrypted, we can save us the rather slow path compare
            return true;
        }

        /// <inheritdoc />
        public override event FileSystemNotificationHandler FileSystemNotificationOccurred
        {
            add
            {
                FileSystemNotificationHandler originalHandler, assumedHandler;
                // Lock-free add: the handler is combined and published with CompareExchange, and
                // the loop retries if another thread changed the field in between, so no
                // concurrent subscription is lost.
                do
                {
                    originalHandler = this.fileSystemNotificationOccurred;
                    assumedHandler = (FileSystemNotificationHandler)Delegate.Combine(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.fileSystemNotificationOccurred, assumedHandler, originalHandler) != originalHandler);
            }

            remove
            {
                FileSystemNotificationHandler originalHandler, assumedHandler;
                // Same compare-and-swap loop as add, with Delegate.Remove.
                do
                {
                    originalHandler = this.fileSystemNotificationOccurred;
                    assumedHandler = (FileSystemNotificationHandler)Delegate.Remove(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.fileSystemNotificationOccurred, assumedHandler, originalHandler) != originalHandler);
            }
        }

        /// <inheritdoc />
        public override event EventHandler OnMount
        {
            add
            {
                EventHandler originalHandler, assumedHandler;
                do
                {
                    originalHandler = this.onMount;
                    assumedHandler = (EventHandler)Delegate.Combine(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.onMount, assumedHandler, originalHandler) != originalHandler);
            }

            remove
            {
                EventHandler originalHandler, assumedHandler;
                do
                {
                    originalHandler = this.onMount;
                    assumedHandler = (EventHandler)Delegate.Remove(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.onMount, assumedHandler, originalHandler) != originalHandler);
            }
        }

        /// <inheritdoc />
        public override event EventHandler OnUnmount 
        {
            add
            {
                EventHandler originalHandler, assumedHandler;
                do
                {
                    originalHandler = this.onUnmount;
                    assumedHandler = (EventHandler)Delegate.Combine(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.onUnmount, assumedHandler, originalHandler) != originalHandler);
            }

            remove
            {
                EventHandler originalHandler, assumedHandler;
                do
                {
                    originalHandler = this.onUnmount;
                    assumedHandler = (EventHandler)Delegate.Remove(originalHandler, value);
                } while (Interlocked.CompareExchange(ref this.onUnmount, assumedHandler, originalHandler) != originalHandler);
            }
        }

        /// <inheritdoc />
        public override void EncryptItem(string virtualPath)
        {
            this.ChangeEncryption(virtualPath, true);
        }

        /// <inheritdoc />
        public override void DecryptItem(string virtualPath)
        {
            this.ChangeEncryption(virtualPath, false);
        }

        /// <summary>
        /// Change the encryption and creates a sidecar file of converted file does not match to keyholders.
        /// </summary>
        /// <param name="virtualPath">
        /// The real path.
        /// </param>
        /// <param name="encrypt">
        /// a value indicating whether the element shall be encrypted.
        /// </param>
        private void ChangeEncryption(string virtualPath, bool encrypt)
        {
            // remove the first 2 characters from path, normally it looks like "\foo" or in network "\\Rentevia\foo"
            virtualPath = virtualPath.Substring(2);

            var realPath = this.SecCbfs.GetPath(virtualPath);
            string destinationPath = null;

            // default arguments
            var mayNeedReplacement = true;
            Exception copyException = null;
            SecFile newSecItem = null;

            // copy stuff
            using (var secItem = SecItem.Get(realPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, this.Settings.FileNameEncryptionEnabled, this.EncryptionService, this.UserService, this.KeyHolders, this.Current, this.KeyServer))
            {
                try
                {
                    // Files are encrypted into a temporary sibling and then moved over the
                    // original; folders are copied to a new "<name><ext>" folder and the original
                    // is deleted.
                    mayNeedReplacement = secItem is SecFile;

                    var append = encrypt ? Rentevia.Common.Constants.ProtectedFileExtension : Rentevia.Common.Constants.UnprotectedFileExtension;
                    
                    destinationPath = mayNeedReplacement ? // if file, create a temporary directory to store the encrypted file (we need that because we don't know whether the destination file will encrypted again or not):
                        Rentevia.Common.IO.IOUtils.Combine(FileSystemUtils.GetDirectoryName(virtualPath), FileSystemUtils.GetFileName(System.IO.Path.GetTempFileName())) : // if folder, create a new folder with the converted state:
                        virtualPath + append; // dir

                    var counter = 1;
                    var originalDestinationPath = destinationPath;
                    // Appends "(n)" starting from 2 until no directory of that name exists. For
                    // example, if "docs.x" exists, the first free name of "docs.x(2)",
                    // "docs.x(3)", … is used.
                    while (Rentevia.Common.IO.IOUtils.DirectoryExists(this.Settings.DriveLetter + destinationPath))
                    {
                        counter++;
                        destinationPath = originalDestinationPath + "(" + counter + ")";
                    }

                    // Repeats the name the loop already produced when a suffix was added, so
                    // destinationPath is unchanged.
                    if (counter > 1)
                    {
                        destinationPath = originalDestinationPath + "(" + counter + ")";
                    }

                    var absoluteDestinationPath = this.SecCbfs.GetPath(destinationPath);

                    if (mayNeedReplacement)
                    {
                        if (encrypt && !absoluteDestinationPath.EndsWith(Rentevia.Common.Constants.ProtectedFileExtensionWithPoint))
                        {
                            absoluteDestinationPath += Rentevia.Common.Constants.ProtectedFileExtensionWithPoint;
                        }
                        else if (!encrypt && absoluteDestinationPath.EndsWith(Rentevia.Common.Constants.ProtectedFileExtensionWithPoint))
                        {
                            // Strips the last three characters, which assumes
                            // ProtectedFileExtensionWithPoint is three characters long.
                            absoluteDestinationPath = absoluteDestinationPath.Substring(0, absoluteDestinationPath.Length - 3);
                        }

                        newSecItem = new SecFile(absoluteDestinationPath, FileMode.Create, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize, FileShare.ReadWrite | FileShare.Delete, this.Settings.FileNameEncryptionEnabled, this.EncryptionService, this.UserService, this.KeyHolders, this.Current, this.KeyServer);
                    }
                    else
                    {
                        if (absoluteDestinationPath.EndsWith(Rentevia.Common.Constants.ProtectedFileExtensionWithPoint))
                        {
                            absoluteDestinationPath = absoluteDestinationPath.Substring(0, absoluteDestinationPath.Length - 3);
                        }
                    }

                    // The Crypt call runs inside the try, so its failures are stored in
                    // copyException rather than thrown, and cleanup decides what to delete.
                    secItem.Crypt(absoluteDestinationPath, encrypt, !encrypt, true, false, newSecItem);

                    if (!mayNeedReplacement)
                    {
                        // SHFileOperations.CopyFile does not work on Rentevias Drive
                        SHFileOperations.CopyFiles(this.Settings.DriveLetter + virtualPath, this.Settings.DriveLetter + destinationPath);
                    }
                }
                catch (Exception ex)
                {
                    copyException = ex;
                }
            }
            
            // Caches for both paths are purged before any delete, so cached entries for items
            // about to disappear are not served.
            FileCache.Purge(virtualPath, true);
            FileCache.Purge(destinationPath, true);
            FileCache.Invalidate();

            var destinationSecItem = this.SecCbfs.GetPath(destinationPath);

            // On success the original is deleted; on failure the half-made copy is deleted
            // instead, so only one version of the item is kept.
            var deleteItemPath = copyException == null ? realPath : destinationSecItem;
            var deleteVirtualPath = copyException == null ? virtualPath : destinationPath;

            if (!mayNeedReplacement)
            {
                // Skipped files during a folder copy leave both folders in place and surface as
                // FilesSkippedException without deleting anything.
                if (copyException is SHFileOperations.FilesSkippedException)
                {
                    throw new FilesSkippedException();
                }
                else
                {
                    try
                    {
                        // Directory and Directory.GetFiles() do not work on Rentevias Drive.
                        var originalDir = new Alphaleonis.Win32.Filesystem.DirectoryInfo(deleteItemPath);
                        originalDir.Delete(/* recursive = */ true, /* ignoreReadOnly = */ true);

                        this.SecCbfs.NotifyDirectoryChange(deleteVirtualPath, CbFsNotifyFileAction.fanRemoved, true);
                    }
                    catch (Exception)
                    {
                        if (copyException != null)
                        {
                            throw new CouldNotDeleteNewEncryptedFolder();
                        }
                        else
                        {
                            throw new CouldNotDeleteOriginException();
                        }
                    }
                }

                if (copyException != null)
                {
                    // A user-aborted copy returns quietly after its partial folder has been
                    // removed; any other copy error is rethrown.
                    if (copyException is SHFileOperations.CopyAbortedException)
                    {
                        return;
                    }
                    else
                    {
                        throw copyException;
                    }
                }
            }
            else
            {
                // file has been copied successfully: delete original file
                // close the handle
                this.SecCbfs.CloseHandles(deleteItemPath);

                // tries to delete the original file or folder
                try
                {
                    // FileMode does not work on RenteviaDrive
                    File.Delete(deleteItemPath, true);

                    // if this is a file and this fails, we will get an unhandled exception
                    this.SecCbfs.NotifyDirectoryChange(deleteVirtualPath, CbFsNotifyFileAction.fanRemoved, true);
                }
                catch (Exception)
                {
                    // could not be deleted: clean up the newSecItem file (Sidecar)
                    if (newSecItem != null)
                    {
                        // If the original cannot be deleted, the new encrypted sibling is disposed
                        // and removed so no duplicate remains, then the error is rethrown.
                        newSecItem.Dispose();

                        File.Delete(newSecItem.Path, true);
                    }

                    throw;
                }

                if (copyException != null)
                {
                    if (newSecItem != null)
                    {
                        newSecItem.Dispose();
                    }

                    throw copyException;
                }

                try
                {
                    // normal own file system
                    var physicalFilename = newSecItem.GetPhysicalFilename(FileSystemUtils.GetFileName(virtualPath), false);
                    realPath = IOUtils.Combine(FileSystemUtils.GetDirectoryName(realPath), physicalFilename);

                    newSecItem.CloseFile(false);

                    // rename file
                    File.Move(newSecItem.Path, realPath);
                }
                finally
                {
                    if (newSecItem != null)
                    {
                        newSecItem.Dispose();
                    }
                }

                // notify file system about change
                FileCache.Purge(virtualPath, true);
                FileCache.Purge(destinationPath, true);
                FileCache.Invalidate();

                // A modified notice on the original virtual path, not removed and added, because
                // after the move the item exists there again.
                this.SecCbfs.NotifyDirectoryChange(virtualPath, CbFsNotifyFileAction.fanModified, true);
            }
        }

        /// <summary>
        /// Sets the new keyholders for given item.
        /// </summary>
        /// <param name="virtualPath">
        /// The virtual path.
        /// </param>
        /// <param name="realPath">
        /// The real path.
        /// </param>
        /// <param name="currentShareMembers">
        /// The current share members.
        /// </param>
        /// <param name="keyHolders">
        /// The keyHolders.
        /// </param>
        /// <param name="applyToSubs">
        /// determines whether operation applies to sub items.
        /// </param>
        /// <param name="onError">
        /// The on error.
        /// </param>
        /// <param name="reportProgress">
        /// The report progress.
        /// </param>
        /// <param name="ctoken">
        /// The ctoken.
        /// </param>
        /// <param name="count">
        /// The count.
        /// </param>
        public override void SetShareMembers(string virtualPath, string realPath, List<IKeyHolder> currentShareMembers, List<IKeyHolder> keyHolders, IUser user, bool renameRequired, bool applyToSubs, Func<object, string, string, string, Exception, FileOperationErrorHandling> onError, Action<FileOperationProgress> reportProgress, CancellationToken ctoken, ref int count, bool started = false)
        {
            // count is shared across recursion by ref; the call that raises it to 1 is the
            // top-level one. Only that call turns the watcher off and, in the finally block, turns
            // it back on and refreshes key holders.
            count++;
            var currentCount = count;
            if (currentCount == 1)
            {
                this.Watcher.SetRaisingEvents(realPath, false);
            }

            try
            {
                ctoken.ThrowIfCancellationRequested();

                // don't show progress bar if it helps, if user cancels, we start counting from this point anyway
                // we don't cache the counting of each folder, if the user "corrects" the structure, the counting might even boggle mind up!
                if (!started)
                {
                    // The progress total counts protected and unprotected files below a folder
                    // once, on the top call only; nested calls pass started = true.
                    if (System.IO.Directory.Exists(realPath))
                    {
                        var files = System.IO.Directory.GetFiles(realPath, "*" + Rentevia.Common.Constants.UnprotectedFileExtensionWithPoint, System.IO.SearchOption.AllDirectories).Count();
                        files += System.IO.Directory.GetFiles(realPath, "*" + Rentevia.Common.Constants.ProtectedFileExtensionWithPoint, System.IO.SearchOption.AllDirectories).Count();
                        reportProgress(new FileOperationProgress(0, files));
                    }

                    started = true;
                }

                var del = new Action(() =>
                {
                    try
                    {
                        var attr = Alphaleonis.Win32.Filesystem.File.GetAttributes(realPath);
                        var isHidden = (attr & FileAttributes.Hidden) == FileAttributes.Hidden;
                        // The hidden attribute is cleared so the item can be opened for writing,
                        // then restored afterwards through the volume path, because renameRequired
                        // may have changed its physical name.
                        if (isHidden)
                        {
                            Alphaleonis.Win32.Filesystem.File.SetAttributes(realPath, attr & ~FileAttributes.Hidden);
                        }

                        using (var item = SecItem.GetWrite(realPath, this.EncryptionService, this.UserService, keyHolders, user, this.keyServer))
                        {
                            if (item.IsEncrypted)
                            {
                                item.SetKeyHolders(currentShareMembers, this.Watcher, renameRequired);
                            }

                            reportProgress(new FileOperationProgress(currentCount));
                        }

                        if (isHidden)
                        {
                            var absolute = this.GetPath(virtualPath);
                            Alphaleonis.Win32.Filesystem.File.SetAttributes(absolute, attr | FileAttributes.Hidden);
                        }
                    }
                    catch (Exception ex)
                    {
                        TraceSourceExtensions.TraceException(TraceConfig.Default, ex, 0);
                        // Every failure is converted to FileOperationInteruptedException so that
                        // InteruptableAction can pass it to onError.
                        throw new FileOperationInteruptedException(this, virtualPath);
                    }
                });

                IOUtils.InteruptableAction(del, onError);

                // Recursion checks and enumerates virtualPath with System.IO, so children are
                // visited only when that path resolves as a directory.
                if (System.IO.Directory.Exists(virtualPath))
                {
                    if (applyToSubs)
                    {
                        foreach (var file in System.IO.Directory.GetFileSystemEntries(virtualPath))
                        {
                            this.SetShareMembers(file, this.GetPath(file), currentShareMembers, keyHolders, user, renameRequired, applyToSubs, onError, reportProgress, ctoken, ref count, true);
                            ctoken.ThrowIfCancellationRequested();
                        }
                    }
                }
            }
            finally
            {
                if (currentCount == 1)
                {
                    // refresh for owner
                    this.SecCbfs.SetKeyHolders(keyHolders);

                    // refresh for other users
                    this.Watcher.SetRaisingEvents(realPath, true);
                }
            }
        }

        /// <summary>
        /// Start mounting as a thread with given initialisation-thread count
        /// </summary>
        /// <param name="threadCount">can't be negative or 0, threadpool must be initializes on creation, default is count of cores*10</param>
        private void MountAsThread(int threadCount)
        {
            // The cast to uint assumes threadCount is positive; the retry loop only calls this
            // with values of at least 1.
            this.SecCbfs.ThreadPoolSize = (uint)threadCount;

            // The static lock serialises CreateStorage and MountMedia across every Volume in the
            // process, so two volumes never create or mount storage at the same time.
            lock (ChangeStorageLock)
            {
                TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Creating mount storage...", 0);
                this.SecCbfs.CreateStorage();

                TraceSourceExtensions.TraceVerbose(TraceConfig.Default, "Mounting volume...", 0);
                this.SecCbfs.MountMedia(Rentevia.Core.Configuration.Instance.CallbackTimeout);
            }
        }

        /// <summary>
        /// Thread which makes the mounting. It graps an exception, reduce the count of threads and mounts again. Last resort is one thread mounting.
        /// </summary>
        private void MountAsThread()
        {
            try
            {
                // Starting size of the mount thread pool; each caught SEH or init-timeout failure
                // halves it.
                var threadCount = Environment.ProcessorCount * 10; // different tests showed that multiplyer between 4 and 16 is probably best for mounting

                // failsafe loop which reduces thread count on exception
                do
                {
                    try
                    {
                        this.MountAsThread(threadCount);
                        return;
                    }
                    catch (SEHException ex)
                    {
                        // if using network/usb storage, thread count of 1 might be needed (or usually still crashes)
                        TraceSourceExtensions.TraceWarning(TraceConfig.Default, ex, 0);

                        // At one thread there is nothing left to halve, so the error is rethrown
                        // to the outer catch. Halving from ProcessorCount * 10 on a 4-core machine
                        // gives 40, 20, 10, 5, 2, 1.
                        if (threadCount <= 1)
                        {
                            throw;
                        }

                        // Storage created by the failed attempt is deleted before the retry,
                        // because MountAsThread(int) calls CreateStorage again.
                        if (this.SecCbfs.StoragePresent)
                        {
                            this.SecCbfs.DeleteStorage(true); // ignore unmount errors
                        }

                        // try again with less threads
                        threadCount /= 2;
                    }
                    catch (ECBFSError ex)
                    {
                        // if using network, thread count of 1 might be needed (or usually still crashes)
                        TraceSourceExtensions.TraceWarning(TraceConfig.Default, ex, 0);
                        // Error code 8 is the only ECBFSError that triggers a retry with fewer
                        // threads; any other code, or a count already at 1, goes to the outer
                        // catch, which deletes the storage so Mount sees StoragePresent false.
                        if (ex.ErrorCode != 8 || threadCount <= 1) // 8 ERROR_CBFS_INIT_TIMEOUT The operation timed out because a thread has been hold busy and may still be running in the kernel for too long
                        {
                            throw;
                        }

                        if (this.SecCbfs.StoragePresent)
                        {
                            this.SecCbfs.DeleteStorage(true); // ignore unmount errors
                        }

                        // try again with less threads
                        threadCount /= 2;
                    }
                }
                while (threadCount >= 1);
            }
            catch (Exception ex)
            {
                // Every failure ends here without rethrowing, since the exception would otherwise
                // be lost on this thread. Mount detects the failure only through StoragePresent.
                TraceSourceExtensions.TraceWarning(TraceConfig.Default, ex, 0);

                // sets status to IsMonted to false
                if (this.SecCbfs.StoragePresent)
                {
                    this.SecCbfs.DeleteStorage(true); // ignore unmount errors
                }
            }
        }

        /// <summary>
        /// Clear the cache 
        /// </summary>
        private void CacheClear()
        {
            try
            {
                while (true)
                {
                    // disable and enable cache in loop because ClearCache is buggy
                    this.SecCbfs.FileCacheEnabled = !this.SecCbfs.FileCacheEnabled;
                    this.SecCbfs.FileCacheEnabled = !this.SecCbfs.FileCacheEnabled;

                    this.SecCbfs.MetaDataCacheEnabled = !this.SecCbfs.MetaDataCacheEnabled;
                    this.SecCbfs.MetaDataCacheEnabled = !this.SecCbfs.MetaDataCacheEnabled;

                    this.SecCbfs.NonexistentFilesCacheEnabled = !this.SecCbfs.NonexistentFilesCacheEnabled;
                    this.SecCbfs.NonexistentFilesCacheEnabled = !this.SecCbfs.NonexistentFilesCacheEnabled;

                    Thread.Sleep(10000);
                }
            }
            catch (ThreadAbortException)
            {
                // thread is being terminated
            }
            catch (Exception ex)
            {
                TraceSourceExtensions.TraceWarning(TraceConfig.Default, ex, 0);
            }
        }

        /// <summary>
        /// Notification occured in the user space. Means that a file or directory has been added etc.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void FileSystemNotification(object sender, FileSystemNotificationEventArgs e)
        {
            // The field is read twice, so a handler removed between the null check and the call
            // can cause a NullReferenceException.
            if (this.fileSystemNotificationOccurred != null)
            {
                this.fileSystemNotificationOccurred(sender, e);
            }
        }

        /// <summary>
        /// All ui elements have to know if volume is mounted or not.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void Mounted(CallbackFileSystem sender)
        {
            this.IsMounted = true;

            if (this.onMount != null)
            {
                this.onMount(this, new EventArgs());
            }
        }

        /// <summary>
        /// All ui elements have to know if volume is mounted or not.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        private void Unmounted(CallbackFileSystem sender)
        {
            this.IsMounted = false;

            if (this.onUnmount != null)
            {
                this.onUnmount(this, new EventArgs());
            }
        }

        /// <summary>
        /// Checks whether a plain text file will be created and if this is allowed.
        /// </summary>
        /// <param name="path">
        /// The path.
        /// </param>
        /// <param name="filter">
        /// The filter.
        /// </param>
        /// <returns>
        /// a value indicating whether the file will be create.
        /// </returns>
        private bool MayCreatePlainTextFile(string path, string filter)
        {
            // With no handler set, creating plain-text files is always allowed.
            if (this.PlainTextFileCreating == null)
            {
                return true;
            }

            return this.PlainTextFileCreating(path, filter);
        }

        /// <summary>
        /// Raised when an operation has been aborted.
        /// </summary>
        public class AbortException : Exception
        {
            public AbortException()
            {
            }

            public AbortException(string message)
                : base(message)
            {
            }

            public AbortException(string message, Exception inner)
                : base(message, inner)
            {
            }
        }
    }
}
