/*
 * Connects the driver component's callback events to a layered virtual file system built on a
 * Volume, and sends change notifications from the desktop location manager back to the driver. The
 * constructor builds the layer chain and binds each driver event to an OnSec handler. Each handler
 * packs the event's file name and contexts into CbfsEventParams and gives a closure to
 * PerformAndReturn. It then copies results and updated contexts back into the event args, which
 * the driver returns on later calls. PerformAndReturn logs the call, checks the caller's user,
 * serializes work under _lock, runs it inline or on a dedicated thread, and turns exceptions into
 * native error codes. Reads and writes that hit an already released handle are retried on that
 * thread by reopening the file.
 */
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem.Filter;
using Rentevia.UI.Analytics;
using callback.CBFSConnect;
using Fenvivia.Common;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Threading;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using AuthIdHelper = Rentevia.FileSystem.Utils.AuthIdHelper;
using CBNotifyFileAction = Rentevia.FileSystem.Utils.Cbfs.CBNotifyFileAction;
using OpCode = Rentevia.FileSystem.Callback;
using FileAccess = Fenvivia.Common.IO.FileSystemRights;
using AccessDeniedException = Rentevia.Core.AccessDeniedException;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Derives from the driver component Cbfs, so the events bound in the constructor are its own
    /// events. ICallbackFileSystem is implemented in the Delegation region by forwarding each
    /// member unchanged to the inherited one.
    /// </summary>
    public class SecCallbackFileSystem : Cbfs, ICallbackFileSystem
    {
        /// <summary>
        /// Maps physical paths to virtual ones for change notifications; the base file system and
        /// the shortcut filter in the chain also receive it.
        /// </summary>
        private readonly Volume _volume;
        private readonly IFileSystemDelegate _delegate;
        /// <summary>
        /// Guards _currentFileSystem: every PerformAndReturn request and GetPath run while holding
        /// it, so driver requests never overlap one another inside the chain.
        /// </summary>
        private readonly object _lock = new object();
        /// <summary>
        /// Kept as a field so SetNamedStreamSupport can find, remove and re-insert this exact
        /// filter instance.
        /// </summary>
        private readonly FileSystemFilter _namedStreamFileSystemFilter;
        /// <summary>
        /// When set, PerformAndReturn rejects user-data operations from any other user except
        /// LocalSystem. Null turns the check off.
        /// </summary>
        public SecurityIdentifier RequiredUserSecurityIdentifier;
        /// <summary>
        /// Outermost object of the built chain, which every handler calls into.
        /// SetNamedStreamSupport replaces it whenever the named-stream filter is added or removed.
        /// </summary>
        private IFileSystem _currentFileSystem;
        /// <summary>
        /// Holds the chain definition, so a changed filter list can be rebuilt without creating the
        /// base file system again.
        /// </summary>
        private readonly FileSystemBuilder _fileSystemBuilder;
        /// <summary>
        /// Position the named-stream filter had when it was last removed, so re-enabling puts it
        /// back in the same place. It stays 0 until the first removal.
        /// </summary>
        private int _namedStreamFileSystemFilterIndex;
        private OpCode _opCode;
        /// <summary>
        /// Dedicated highest-priority thread that runs requests whose opcode is not marked for the
        /// sync context, and also runs the invalid-handle retries.
        /// </summary>
        private readonly SingleThreadRunner _runner;
        /// <summary>
        /// Set by the mount handler and cleared by the unmount handler. The public
        /// NotifyDirectoryChange drops notifications while it is false.
        /// </summary>
        private bool _isMounted;
        private bool _fastWriteResultPending;

        public SecCallbackFileSystem(Volume volume, IFileSystemDelegate @delegate)
        {
            _volume = volume;
            _delegate = @delegate;
            // Created before any handler is bound, because PerformAndReturn may forward requests
            // to it from the first driver event on.
            _runner = new SingleThreadRunner("CBFS Runner", ThreadPriority.Highest);

            _namedStreamFileSystemFilter = new NamedStreamFileSystemFilter();

            // The filters wrap the base file system in this order: Teams filter, virtual filter,
            // named-stream filter, shortcut filter. SetNamedStreamSupport relies on the index the
            // builder reports for the named-stream filter, so a change here also moves where that
            // filter is re-inserted.
            _fileSystemBuilder = new FileSystemBuilder(new Rentevia.FileSystem.FileSystem(volume, @delegate))
                .ChainFilter(new MicrosoftTeamsFileSystemFilter(@delegate))
                .ChainFilter(new VirtualFileSystemFilter())
                .ChainFilter(_namedStreamFileSystemFilter)
                .ChainFilter(new ShortcutFileSystemFilter(volume));

            _currentFileSystem = _fileSystemBuilder.Build();

            // Each driver event is bound once to its private handler. The handlers are reached
            // only through these events, apart from PerformAndReturn's shared use.
            OnError += OnSecError;
            OnMount += OnSecMount;
            OnUnmount += OnSecUnmount;
            OnGetVolumeSize += OnSecGetVolumeSize;
            OnGetVolumeLabel += OnSecGetVolumeLabel;
            OnSetVolumeLabel += OnSecSetVolumeLabel;
            OnGetVolumeId += OnSecGetVolumeId;
            OnCreateFile += OnSecCreateFile;
            OnOpenFile += OnSecOpenFile;
            OnCloseFile += OnSecCloseFile;
            OnCleanupFile += OnSecCleanupFile;
            OnGetFileInfo += OnSecGetFileInfo;
            OnEnumerateDirectory += OnSecEnumerateDirectory;
            OnCloseDirectoryEnumeration += OnSecCloseDirectoryEnumeration;
            OnEnumerateNamedStreams += OnSecEnumerateNamedStreams;
            OnCloseNamedStreamsEnumeration += OnSecCloseNamedStreamsEnumeration;
            OnSetAllocationSize += OnSecSetAllocationSize;
            OnSetFileSize += OnSecSetFileSize;
            OnSetFileAttributes += OnSecSetFileAttributes;
            OnCanFileBeDeleted += OnSecCanFileBeDeleted;
            OnDeleteFile += OnSecDeleteFile;
            OnRenameOrMoveFile += OnSecRenameOrMoveFile;
            OnReadFile += OnSecReadFile;
            OnWriteFile += OnSecWriteFile;
            OnFlushFile += OnSecFlushFile;
            OnEjected += OnSecEjected;

            RuntimeLicense = "YOUR_CBFS_RUNTIME_LICENSE";
        }

        /// <summary>
        /// Maps the bool onto the driver's cache mode: true selects the in-memory cache and false
        /// disables caching. Any mode other than disabled reads back as true.
        /// </summary>
        public bool FileCacheEnabled
        {
            get => FileCache != CbfsFileCaches.cfcDisabled;
            set => FileCache = value ? CbfsFileCaches.cfcMemory : CbfsFileCaches.cfcDisabled;
        }

        /// <summary>
        /// Keeps the driver's alternate-data-stream switch and the filter chain in step. Enabling
        /// while the filter is missing re-inserts it at the remembered index and rebuilds the
        /// chain. Disabling while it is present removes it, stores its index and rebuilds. A call
        /// that matches the current state only sets the driver flag and leaves the chain and
        /// _currentFileSystem untouched.
        /// </summary>
        public void SetNamedStreamSupport(bool value)
        {
            UseAlternateDataStreams = value;

            var hasFilter = _fileSystemBuilder.HasFilter(_namedStreamFileSystemFilter);
            switch (value)
            {
                case true when !hasFilter:
                    _currentFileSystem = _fileSystemBuilder.ChainFilter(_namedStreamFileSystemFilter, _namedStreamFileSystemFilterIndex).Build();
                    break;
                case false when hasFilter:
                    _currentFileSystem = _fileSystemBuilder.RemoveFilter(_namedStreamFileSystemFilter, out _namedStreamFileSystemFilterIndex).Build();
                    break;
            }
        }

        // wird erst gefeuert, wenn datei von explorer geschlossen wird
        private void OnSecFileSystemItemChanged(object sender, FileSystemItemChangedEventArgs e)
        {
            // Turns a change seen on the physical side into a driver notification for the matching
            // virtual path, after refreshing the directory handle kept for that path. The mount
            // handler subscribes this method to the location manager.
            var physicalRoot = e.PhysicalPath;
            var notifyAction = ConvertFileSystemItemChangedEventArgs(e);

            // Header files are not reported themselves: the change is reported for the directory
            // that holds them.
            if (FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(physicalRoot)))
            {
                // we need this, otherwise we will get an IO-Exception after moving
                physicalRoot = Path.GetDirectoryName(physicalRoot);

                // if we send modified, cbfs throws an invalidate event afterwards
                notifyAction = CBNotifyFileAction.CBFS_NOTIFY_FLAG_MODIFIED_NOT_INVALIDATE;
            }

            // The virtual path is computed from the possibly adjusted physical path, so a header
            // change maps to its folder's virtual path and not to the header's own path.
            var virtualRoot = _volume.GetVirtualPath(physicalRoot);

            Log.VolumeWatcher.Info($@"{FileSystemUtils.ToDebugPath(e.PhysicalPath)} ==> {FileSystemUtils.ToDebugPath(virtualRoot)} ({notifyAction})");
            DirectoryHandleManager.Instance.UpdateDirectoryHandle(virtualRoot, physicalRoot);
            NotifyDirectoryChange(virtualRoot, notifyAction, true);
        }

        /// <summary>
        /// Public wrapper that takes the enum and casts it to the driver's int action. It returns
        /// false without contacting the driver while unmounted, and otherwise returns the driver's
        /// own result. The explicit ICallbackFileSystem version near the end of the class calls the
        /// base directly and skips this mount check.
        /// </summary>
        public bool NotifyDirectoryChange(string filename, CBNotifyFileAction action, bool wait)
        {
            if (!_isMounted) return false;
            return base.NotifyDirectoryChange(filename, (int)action, wait);
        }

        private void OnSecLocationChanged(object sender, LocationChangedEventArgs args)
        {
            // ConvertLocationChangedVerb throws for an unknown verb, so such an event updates no
            // handle and sends no notification.
            var notifyAction = ConvertLocationChangedVerb(args.Verb);

            var physicalRoot = args.Location.Path;
            // A location appears at the volume root under its folder name, so its virtual path is
            // a backslash plus that name. For example, folder name "Docs" becomes \Docs.
            var virtualRoot = $@"\{args.Location.FolderName}";

            Log.VolumeWatcher.Info($@"{FileSystemUtils.ToDebugPath(physicalRoot)} ==> {FileSystemUtils.ToDebugPath(virtualRoot)} ({notifyAction})");
            DirectoryHandleManager.Instance.UpdateDirectoryHandle(virtualRoot, physicalRoot);
            NotifyDirectoryChange(virtualRoot, notifyAction, true);
        }

        /// <summary>
        /// Enabling or disabling a location, by hand or automatically, is reported as adding or
        /// removing its root folder, because that folder appears in or disappears from the volume.
        /// </summary>
        private CBNotifyFileAction ConvertLocationChangedVerb(LocationChangedVerb type)
        {
            switch (type)
            {
                case LocationChangedVerb.Added:
                    return CBNotifyFileAction.CBFS_NOTIFY_FLAG_ADDED;

                case LocationChangedVerb.Removed:
                    return CBNotifyFileAction.CBFS_NOTIFY_FLAG_REMOVED;

                case LocationChangedVerb.Disabled:
                case LocationChangedVerb.AutoDisabled:
                    return CBNotifyFileAction.CBFS_NOTIFY_FLAG_REMOVED;

                case LocationChangedVerb.Enabled:
                case LocationChangedVerb.AutoEnabled:
                    return CBNotifyFileAction.CBFS_NOTIFY_FLAG_ADDED;

                default:
                    throw new ArgumentOutOfRangeException("Unknown virtual drive insert type");
            }
        }

        /// <summary>
        /// Created, Deleted and Attributes each map to one driver flag. Every other change type is
        /// reported as a rename: of a directory when IsDirectory is true, and of a file when it is
        /// false or null.
        /// </summary>
        private CBNotifyFileAction ConvertFileSystemItemChangedEventArgs(FileSystemItemChangedEventArgs args)
        {
            CBNotifyFileAction notifyFileAction;
            switch (args.Type)
            {
                case FileSystemItemChangedType.Created:
                    notifyFileAction = CBNotifyFileAction.CBFS_NOTIFY_FLAG_ADDED;
                    break;

                case FileSystemItemChangedType.Deleted:
                    notifyFileAction = CBNotifyFileAction.CBFS_NOTIFY_FLAG_REMOVED;
                    break;

                case FileSystemItemChangedType.Attributes:
                    notifyFileAction = CBNotifyFileAction.CBFS_NOTIFY_FLAG_METADATA_MODIFIED;
                    break;

                default:
                    notifyFileAction = args.IsDirectory != null && args.IsDirectory.Value == true
                        ? CBNotifyFileAction.CBFS_NOTIFY_FLAG_RENAMED_DIR_NAME
                        : CBNotifyFileAction.CBFS_NOTIFY_FLAG_RENAMED_FILE_NAME;
                    break;
            }

            return notifyFileAction;
        }

        /// <summary>
        /// Resolves a path through the current chain while holding _lock, so it never runs at the
        /// same time as a driver request.
        /// </summary>
        public string GetPath(string path)
        {
            lock (_lock)
            {
                return _currentFileSystem.GetPath(path);
            }
        }

        /// <summary>
        /// Driver errors are only logged here; no result code is set and no other state changes.
        /// </summary>
        private void OnSecError(object Sender, CbfsErrorEventArgs e)
        {
            Log.FileSystem.Error("There was a cbfs error (Handle as exception)", e);
        }

        /// <summary>
        /// Subscribes to the location and file-item change events from the location manager once
        /// the driver mounts, so change notifications begin only after mounting. Tracking and
        /// _isMounted are set after the call whatever result code PerformAndReturn returned.
        /// </summary>
        private void OnSecMount(object Sender, CbfsMountEventArgs e)
        {
            e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.Mount, null), delegate
            {
                DesktopLocationManager.Instance.LocationChanged += OnSecLocationChanged;
                DesktopLocationManager.Instance.FileSystemItemChanged += OnSecFileSystemItemChanged;
            });
            Activity.TrackAlways(new MountActivity());
            _isMounted = true;
        }

        /// <summary>
        /// Unmounts the file system chain, then clears _isMounted so that NotifyDirectoryChange
        /// ignores later notifications. The flag is cleared even if the unmount request returned an
        /// error code.
        /// </summary>
        private void OnSecUnmount(object Sender, CbfsUnmountEventArgs e)
        {
            e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.Unmount, null), () => { _currentFileSystem.Unmount(); });

            Activity.TrackAlways(new UnmountActivity());
            _isMounted = false;
        }

        /// <summary>
        /// The chain fills the label through the ref local. If the request fails, the null start
        /// value is what the driver receives in e.Buffer.
        /// </summary>
        private void OnSecGetVolumeLabel(object Sender, CbfsGetVolumeLabelEventArgs e)
        {
            string volumeLabel = null;

            {
                e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.GetVolumeLabel, null), delegate
                {
                    _currentFileSystem.GetVolumeLabel(ref volumeLabel);
                }, delegate
                {
                    return string.Format("Request for volume label succeeded, volume label: \"{0}\"", volumeLabel);
                });

                e.Buffer = volumeLabel;
            }
        }

        private void OnSecSetVolumeLabel(object Sender, CbfsSetVolumeLabelEventArgs e)
        {
            {
                // The new label is taken straight from the event args; the details closure reads
                // the same value for the log line.
                e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.SetVolumeLabel, null), delegate
                {
                    _currentFileSystem.SetVolumeLabel(e.VolumeLabel);
                }, delegate { return string.Format("Volume Label set to: \"{0}\"", e.VolumeLabel); });
            }
        }

        private void OnSecGetVolumeId(object Sender, CbfsGetVolumeIdEventArgs e)
        {
            // volumeId starts at 0, which is what the driver receives if the request fails.
            int volumeId = 0;
            {
                e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.GetVolumeId, null), delegate
                {
                    _currentFileSystem.GetVolumeId(ref volumeId);
                }, delegate
                {
                    return string.Format("Request for volume id succeeded, volume id: {0}", volumeId);
                });
                e.VolumeId = volumeId;
            }
        }

        private void OnSecEjected(object Sender, CbfsEjectedEventArgs e)
        {
            // Forwards the driver's eject notification to the chain, with no file name or
            // contexts.
            e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.OnEjectStorage, null), delegate
            {
                _currentFileSystem.Ejected();
            });
        }

        private void OnSecCreateFile(object Sender, CbfsCreateFileEventArgs e)
        {
            // Create and open share one code path and the OpenFile opcode. Only the FileMode given
            // to ExecuteOpenFileOperation differs: Create here, Open in OnSecOpenFile.
            var eventParams = new CbfsEventParams(Sender, OpCode.OpenFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            e.ResultCode = ExecuteOpenFileOperation(eventParams, e.DesiredAccess, e.Attributes, e.ShareMode, FileMode.Create);

            // The updated contexts are copied back even when the open failed, so the driver always
            // receives whatever the event params hold after the request.
            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecOpenFile(object Sender, CbfsOpenFileEventArgs e)
        {
            // Same flow as OnSecCreateFile, with FileMode.Open, so a missing file is handled by
            // the chain's open rather than created.
            var eventParams = new CbfsEventParams(Sender, OpCode.OpenFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            e.ResultCode = ExecuteOpenFileOperation(eventParams, e.DesiredAccess, e.Attributes, e.ShareMode, FileMode.Open);

            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        /// <summary>
        /// Normalizes the raw driver request before opening through the chain. It splits attributes
        /// from flags, adjusts the requested rights, strips flags and attributes the chain is never
        /// given, and widens sharing for two named callers. It returns 0 or a native error code
        /// from PerformAndReturn.
        /// </summary>
        private int ExecuteOpenFileOperation(CbfsEventParams eventParams, int acc, int attributes, int share, FileMode mode)
        {
            var fileName = eventParams.FileName;

            // The driver's attribute word packs attributes in the low 20 bits and flags in the
            // high 12. For example, 0x04000020 splits into attributes 0x20 and flags 0x04000000.
            var requestedFileAttributes = (FileAttributes)(attributes & 0x000FFFFF);
            // The unchecked cast lets a mask with the sign bit set be written as an int. The uint
            // cast reinterprets the masked bits as unsigned before converting them to FileFlags.
            var requestedFileFlags = (FileFlags)(uint)(attributes & unchecked((int)0xFFF00000));
            var desiredAccess = (FileAccess)acc;
            var desiredShare = (FileShare)share;
            var desiredFileAttributes = requestedFileAttributes;
            var desiredFileFlags = requestedFileFlags;

            // A request holding both ReadAttributes and Delete, without delete-on-close, also gets
            // Read added to its rights.
            if (desiredAccess.HasFlag(FileAccess.ReadAttributes) && desiredAccess.HasFlag(FileAccess.Delete) && !requestedFileFlags.HasFlag(FileFlags.DeleteOnClose))
            {
                desiredAccess = desiredAccess | FileAccess.Read;
            }

            // Rights to read the system ACL and to change permissions are removed from every
            // request before it reaches the chain.
            desiredAccess = desiredAccess & ~FileAccess.SystemSecurity;
            desiredAccess = desiredAccess & ~FileAccess.ChangePermissions;

            // Unbuffered and open-reparse-point requests are passed on without these flags, so the
            // chain never sees them.
            desiredFileFlags = desiredFileFlags & ~FileFlags.NoBuffering;
            desiredFileFlags = desiredFileFlags & ~FileFlags.OpenReparsePoint;

            // Encrypted and Unpinned are never passed on as requested attributes.
            desiredFileAttributes = desiredFileAttributes & ~FileAttributes.Encrypted;
            desiredFileAttributes = desiredFileAttributes & ~FileAttributes.Unpinned;

            // The caller's event name selects the share-widening rules below and is also passed to
            // OpenFile.
            var eventStr = EventNames.GetEventName(eventParams);

            // Only a plain read matches: rights exactly Read, share exactly Read and no flags left
            // after stripping. Explorer's open then gets ReadWriteDelete sharing, so other opens
            // for writing or deleting the same file are not refused because of this handle.
            if (eventStr.CaseInsensitiveEquals(EventNames.ExplorerFilename))
            {
                if (desiredAccess == FileAccess.Read && desiredShare == FileShare.Read && desiredFileFlags == 0)
                {
                    desiredShare = FileShare.ReadWriteDelete;
                }
            }
            else if (eventStr.CaseInsensitiveEquals(EventNames.UpdateMapFilename))
            {
                // The other named caller gets the same exact match, but is widened only to
                // ReadWrite, so delete sharing is not granted.
                if (desiredAccess == FileAccess.Read && desiredShare == FileShare.Read && desiredFileFlags == 0)
                {
                    desiredShare = FileShare.ReadWrite;
                }
            }

            return PerformAndReturn(eventParams, delegate
            {
                // OpenFile stores the file's and the handle's contexts in the info objects of
                // eventParams, so the caller's GetUpdatedHandleContext passes them back to the
                // driver.
                _currentFileSystem.OpenFile(eventStr, fileName, desiredAccess, desiredFileFlags, desiredFileAttributes, desiredShare, eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo(), mode);
            }, delegate
            {
                // The details closure runs after the request, so the handle and file contexts it
                // logs are the ones OpenFile set.
                return string.Format(
                    "'{0}' mode '{1}' rights '{2}' attributes '{3}' flags '{4}' handle '{5}' originToken '{6}' share '{7}' =====> Handle '{8}'",
                    FileSystemUtils.ToDebugPath(fileName), mode, desiredAccess, desiredFileAttributes, desiredFileFlags, eventParams.GetUpdatedHandleContext(), eventParams.GetUpdatedFileContext(), desiredShare,
                    eventParams.GetUpdatedHandleContext());
            });
        }

        private void OnSecCloseFile(object Sender, CbfsCloseFileEventArgs e)
        {
            // Close passes the contexts the driver supplies to the chain. No context is written
            // back afterwards.
            var eventParams = new CbfsEventParams(Sender, OpCode.CloseFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            e.ResultCode = PerformAndReturn(eventParams, delegate { _currentFileSystem.CloseFile(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo()); });
        }

        private void OnSecCleanupFile(object Sender, CbfsCleanupFileEventArgs e)
        {
            // Same shape as close: contexts in, result code out, and no context written back.
            var eventParams = new CbfsEventParams(Sender, OpCode.CleanupFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            e.ResultCode = PerformAndReturn(eventParams, delegate { _currentFileSystem.CleanupFile(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo()); });
        }

        private void OnSecReadFile(object Sender, CbfsReadFileEventArgs e)
        {
            // Reads into a managed buffer of the requested size and copies only the bytes actually
            // read into the driver's native buffer. For example, 4096 requested and 100 read
            // copies 100 bytes and reports BytesRead 100.
            var eventParams = new CbfsEventParams(Sender, OpCode.ReadFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                try
                {
                    var bytesRead = 0;
                    var buffer = new byte[e.BytesToRead];
                    _currentFileSystem.ReadFile(eventParams.GetCbfsFileInfo(), e.Position, buffer, (int)e.BytesToRead, ref bytesRead);
                    Marshal.Copy(buffer, 0, e.Buffer, bytesRead);
                    e.BytesRead = bytesRead;
                }
                catch (InvalidHandleException exception)
                {
                    // cbfs might release a read handle before it calls close handle
                    // we don't want to work in an error state, therefore open the channel again and add it to the cbfs file context
                    Log.FileSystem.Info("A file operation for a closed handle occured", null);
                    Activity.TrackAlways(new SimpleNamedActivity("A file operation occured for a closed handle"));

                    // The retry runs on the runner thread with the original event args and reopens
                    // the file for reading. The InvalidHandleException is not rethrown here, so
                    // PerformAndReturn never converts it into a result code.
                    var processName = EventNames.GetEventName(eventParams);
                    _runner.Run(() => SendReportThenTryReadAndForceToBeClosedFileSystemAgain(e, exception, processName));
                }
            }, delegate { return string.Format("offset: {0}, toRead: {1}, bytesRead: {2}", e.Position, e.BytesToRead, e.BytesRead); });

            // Contexts are written back after the read, including when the retry path ran.
            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecWriteFile(object Sender, CbfsWriteFileEventArgs e)
        {
            // Mirrors the read handler. It copies BytesToWrite bytes from the driver's native
            // buffer into a managed array, writes them through the chain at Position and reports
            // the count the chain wrote.
            var eventParams = new CbfsEventParams(Sender, OpCode.WriteFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                try
                {
                    var byteWritten = 0;
                    var bytes = new byte[e.BytesToWrite];
                    Marshal.Copy(e.Buffer, bytes, 0, (int)e.BytesToWrite);
                    _currentFileSystem.WriteFile(eventParams.GetCbfsFileInfo(), e.Position, bytes, (int)e.BytesToWrite, ref byteWritten);
                    e.BytesWritten = byteWritten;
                }
                catch (InvalidHandleException exception)
                {
                    // cbfs might release a handle before it calls close handle
                    // we don't want to work in an error state, therefore open the channel again and add it to the cbfs file context
                    var processName = EventNames.GetEventName(eventParams);
                    // For a Chromium-based browser writing a .tmp file, the write is skipped but
                    // reported as complete (BytesWritten equals BytesToWrite). Nothing is written
                    // or retried.
                    if (FileSystemUtils.IsChromiumBasedBrowserProcess(processName)
                        && Path.GetExtension(e.FileName).CaseInsensitiveEquals(".tmp")) // AppData/Chrome uses google_apis/Temp tmp files
                    {
                        Log.FileSystem.Info("Found invalid handle write function on chrmoium browser - ignoring file extension .tmp", null);
                        e.BytesWritten = e.BytesToWrite;
                        return;
                    }

                    // Any other caller gets the full retry on the runner thread, which closes and
                    // reopens the file's other streams around the write.
                    Log.FileSystem.Info("Eventually the synchronized status will be wrong, because we were not able to write to the file that changed.", null);
                    Activity.TrackAlways(new SimpleNamedActivity("Attempting to write on invalid handleContext"));
                    _runner.Run(() => SendReportThenTryWriteAndForceAgainToBeClosedFileSystemAgain(eventParams, e, exception, processName));
                }
            }, delegate { return $"offset: {e.Position}, toWrite: {e.BytesToWrite}, bytesWritten: {e.BytesWritten}"; });

            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecFlushFile(object Sender, CbfsFlushFileEventArgs e)
        {
            // A null file name means the whole file system is flushed: the parameterless FlushFile
            // is called with no file context.
            if (e.FileName != null)
            {
                var eventParams = new CbfsEventParams(Sender, OpCode.FlushFile, e.FileName).WithFileContext(e.FileContext);

                e.ResultCode = PerformAndReturn(eventParams, delegate { _currentFileSystem.FlushFile(eventParams.GetCbfsFileInfo()); });
            }
            else
            {
                e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.FlushFile, null), delegate { _currentFileSystem.FlushFile(); });
            }
        }

        private void OnSecGetFileInfo(object Sender, CbfsGetFileInfoEventArgs e)
        {
            // Only the file name is passed; no handle or file context is attached to these event
            // params.
            var eventParams = new CbfsEventParams(Sender, OpCode.GetFileInfo, e.FileName);

            // VLClc passes handleinfo = 1 but handleContext is zero, so doesnt work....
            var fileFound = false;
            // The metadata is collected through ref locals and then copied into the event args.
            // The start values (not found, default times, zero sizes, null names) are what the
            // driver receives if the request fails.
            var creationTime = new DateTime();
            var lastAccessTime = new DateTime();
            var lastWriteTime = new DateTime();
            var changeTime = new DateTime();
            long size = 0;
            long allocationSize = 0;
            long fileId = 0;
            uint attributes = 0;
            int hardLinkCount = 0;
            string shortFilename = null;
            string filename = null;
            // hasReparsePoint and onDemandState appear only in the log line; the event args
            // receive neither.
            bool? hasReparsePoint = null;
            OnDemandState? onDemandState = null;

            var eventName = EventNames.GetEventName(eventParams);
            e.ResultCode = PerformAndReturn(eventParams,
                delegate
                {
                    _currentFileSystem.GetFileInfo(e.FileName, eventName, ref fileFound, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref size, ref allocationSize,
                        ref fileId, ref attributes, ref hardLinkCount, ref shortFilename, ref filename, ref hasReparsePoint, ref onDemandState);
                    // Cross-checks the name the chain reports against the requested one. On a
                    // mismatch the file is reported as missing rather than under another name. For
                    // example, request \a\b.txt with reported B.TXT matches, but reported c.txt
                    // sets FileExists to false and RealFileName to null.
                    if (fileFound && !CaseInsensitiveEqualsFilename(e.FileName, filename))
                    {
                        Log.FileSystem.Error("FileSystem inconsistency - file found with different filename", new
                        {
                            originalFileName = e.FileName,
                            reportedFileName = filename,
                        });

                        fileFound = false;
                        filename = null;
                    }
                },
                delegate
                {
                    return
                        string.Format(
                            "fileFound '{0}', creation '{1}', lastAccess '{2}', lastWrite '{3}', change '{4}', size '{5}', allocSize '{6}', fileId '{7}', attrib '{8}', linkcount '{9}', short '{10}' filename '{11}' hasReparsePoint '{12}' onDemandState '{13}'",
                            fileFound, ConvertDateTimeToString(creationTime), ConvertDateTimeToString(lastAccessTime), ConvertDateTimeToString(lastWriteTime), ConvertDateTimeToString(changeTime), size, allocationSize, fileId,
                            (FileAttributes)attributes, hardLinkCount,
                            FileSystemUtils.ToDebugPath(shortFilename), FileSystemUtils.ToDebugPath(filename), hasReparsePoint, onDemandState);
                });
            e.FileExists = fileFound;
            e.CreationTime = creationTime;
            e.LastAccessTime = lastAccessTime;
            e.LastWriteTime = lastWriteTime;
            e.ChangeTime = changeTime;
            e.Size = size;
            e.AllocationSize = allocationSize;
            e.FileId = fileId;
            e.Attributes = attributes;
            e.HardLinkCount = hardLinkCount;
            e.ShortFileName = shortFilename;
            e.RealFileName = filename;
        }

        /// <summary>
        /// Checks if filename and requested filename are equivalent behind the curtain.
        /// </summary>
        /// <param name="requestedFilename">The requested filename.</param>
        /// <param name="filename">The reported filename.</param>
        private bool CaseInsensitiveEqualsFilename(string requestedFilename, string filename)
        {
            // First compares only the last segment of the requested path with the reported name,
            // ignoring case.
            if (Path.GetFileName(requestedFilename).CaseInsensitiveEquals(filename))
                return true;

            // ADS named streams can be files as well, so check if they are the same
            if (Path.IsNamedStreamName(requestedFilename))
            {
                // For a named-stream request, the reported name is compared without its first
                // character. For example, reported ":meta" is compared as "meta" with the
                // requested stream name.
                var requestedStreamName = Path.GetNamedStreamName(requestedFilename);
                var streamName = filename.Substring(1);

                if (requestedStreamName.CaseInsensitiveEquals(streamName))
                    return true;
            }

            return false;
        }

        private void OnSecEnumerateDirectory(object Sender, CbfsEnumerateDirectoryEventArgs e)
        {
            // Returns one directory entry per call. The chain fills the ref locals with the next
            // entry matching Mask, and FileFound false ends the listing. Directory, handle and
            // enumeration contexts are written back so the next call continues from the stored
            // position; Restart is passed through unchanged.
            var eventParams = new CbfsEventParams(Sender, OpCode.EnumerateDirectory, e.DirectoryName)
                .WithDirectoryContext(e.DirectoryContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo)
                .WithEnumerationContext(e.EnumerationContext);

            var searchResultFound = false;
            string filename = null;
            string shortFilename = null;
            DateTime creationTime = new DateTime();
            DateTime lastAccessTime = new DateTime();
            DateTime lastWriteTime = new DateTime();
            DateTime changeTime = new DateTime();
            long size = 0;
            long allocationSize = 0;
            long fileId = 0;
            uint attributes = 0;
            bool? hasReparsePoint = null;
            OnDemandState? onDemandState = null;

            var eventName = EventNames.GetEventName(eventParams);
            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                // On a call with no enumeration context yet, made by Explorer, the tutorial step
                // for opening the drive is marked done, unless it is already recorded.
                if (eventParams.GetCbfsFileInfoForEnumeration().UserContext == IntPtr.Zero && !DefaultRenteviaSettings.Instance.TutorialSettings.DriveOpened && Path.Split(e.DirectoryName).Length >= 1 && eventName.CaseInsensitiveEquals(EventNames.ExplorerFilename))
                {
                    DefaultRenteviaSettings.Instance.TutorialSettings.MarkDriveOpenedAsDone();
                }

                // changeTime is not among the ref arguments, so ChangeTime reaches the driver as
                // its default value.
                _currentFileSystem.EnumerateDirectory(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo(), eventParams.GetCbfsFileInfoForEnumeration(), eventName, e.Mask, e.Restart, ref searchResultFound, ref filename, ref shortFilename, ref creationTime,
                    ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref attributes, ref hasReparsePoint, ref onDemandState);
            }, delegate
            {
                return
                    string.Format(
                        "Mask '{4}' Restart '{5}' SearchResultFound '{0}', Filename '{1}', ShortFileName '{2}', CreationTime '{3}', LastAccessTime '{6}', LastWriteTime '{7}', ChangeTime '{8}', Size '{9}', AllocationSize '{10}', FileId '{11}', Attributes '{12}', hasReparsePoint '{13}', onDemandState '{14}'",
                        searchResultFound, FileSystemUtils.ToDebugPath(filename), FileSystemUtils.ToDebugPath(shortFilename), ConvertDateTimeToString(creationTime), e.Mask, e.Restart, ConvertDateTimeToString(lastAccessTime), ConvertDateTimeToString(lastWriteTime),
                        ConvertDateTimeToString(changeTime), size, allocationSize, fileId, (FileAttributes)attributes, hasReparsePoint, onDemandState);
            });

            e.FileFound = searchResultFound;
            e.FileName = filename;
            e.ShortFileName = shortFilename;
            e.CreationTime = creationTime;
            e.LastAccessTime = lastAccessTime;
            e.LastWriteTime = lastWriteTime;
            e.ChangeTime = changeTime;
            e.Size = size;
            e.AllocationSize = allocationSize;
            e.FileId = fileId;
            e.Attributes = attributes;
            e.DirectoryContext = eventParams.GetUpdatedDirectoryContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
            e.EnumerationContext = eventParams.GetUpdatedEnumerationContext();
        }

        private void OnSecCloseDirectoryEnumeration(object Sender, CbfsCloseDirectoryEnumerationEventArgs e)
        {
            // Ends a directory listing. Only the directory context is written back; the
            // enumeration context is not returned.
            var eventParams = new CbfsEventParams(Sender, OpCode.CloseDirectoryEnumeration, e.DirectoryName)
                .WithDirectoryContext(e.DirectoryContext)
                .WithEnumerationContext(e.EnumerationContext);

            e.ResultCode = PerformAndReturn(eventParams, delegate { _currentFileSystem.CloseDirectoryEnumeration(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsFileInfoForEnumeration()); });
            e.DirectoryContext = eventParams.GetUpdatedDirectoryContext();
        }

        private void OnSecEnumerateNamedStreams(object Sender, CbfsEnumerateNamedStreamsEventArgs e)
        {
            // Named streams are listed like directory entries: one stream per call,
            // NamedStreamFound false when none remain, and contexts written back between calls.
            var eventParams = new CbfsEventParams(Sender, OpCode.EnumerateNamedStreams, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo)
                .WithEnumerationContext(e.EnumerationContext);

            string streamName = null;
            long streamSize = 0;
            long streamAllocationSize = 0;
            var namedStreamFound = false;

            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.EnumerateNamedStreams(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo(), eventParams.GetCbfsFileInfoForEnumeration(), ref streamName, ref streamSize,
                    ref streamAllocationSize, ref namedStreamFound);
            }, delegate
            {
                return string.Format("Streamname '{0}' Streamsize '{1}' streamAllocationSize '{2}' NamedStreamFound '{3}'", streamName, streamSize, streamAllocationSize, namedStreamFound);
            });

            e.StreamName = streamName;
            e.StreamSize = streamSize;
            e.StreamAllocationSize = streamAllocationSize;
            e.NamedStreamFound = namedStreamFound;
            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
            e.EnumerationContext = eventParams.GetUpdatedEnumerationContext();
        }

        private void OnSecCloseNamedStreamsEnumeration(object Sender, CbfsCloseNamedStreamsEnumerationEventArgs e)
        {
            // Ends a named-stream listing and writes back the file and handle contexts; the
            // enumeration context is not returned.
            var eventParams = new CbfsEventParams(Sender, OpCode.CloseNamedStreamsEnumeration, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo)
                .WithEnumerationContext(e.EnumerationContext);

            e.ResultCode = PerformAndReturn(eventParams, delegate { _currentFileSystem.CloseNamedStreamsEnumeration(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsFileInfoForEnumeration()); });

            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecSetFileAttributes(object Sender, CbfsSetFileAttributesEventArgs e)
        {
            var eventParams = new CbfsEventParams(Sender, OpCode.SetFileAttributes, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);
            var eventName = EventNames.GetEventName(eventParams);

            // Unpinned is stripped before the chain sees the attributes, while the log line below
            // shows the unmodified value from the driver.
            var fileAttributes = (FileAttributes)e.Attributes;
            fileAttributes = fileAttributes & ~FileAttributes.Unpinned;

            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.SetFileAttributes(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo(), eventName, e.CreationTime, e.LastAccessTime, e.LastWriteTime, e.ChangeTime,
                    fileAttributes);
            }, delegate
            {
                return
                    string.Format(
                        "CreationTime '{0}', LastAccessTime '{1}', LastWriteTime '{2}', ChangeTime '{3}', Attributes '{4}'",
                        ConvertDateTimeToString(e.CreationTime), ConvertDateTimeToString(e.LastAccessTime), ConvertDateTimeToString(e.LastWriteTime), ConvertDateTimeToString(e.ChangeTime),
                        (FileAttributes)e.Attributes);
            });

            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecCanFileBeDeleted(object Sender, CbfsCanFileBeDeletedEventArgs e)
        {
            var eventParams = new CbfsEventParams(Sender, OpCode.CanFileBeDeleted, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            // canBeDeleted starts false, so a failed check tells the driver the file cannot be
            // deleted.
            bool canBeDeleted = false;

            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.CanFileBeDeleted(eventParams.GetCbfsFileInfo(), eventParams.GetCbfsHandleInfo(), ref canBeDeleted);
            }, delegate { return string.Format("Can be deleted '{0}'", canBeDeleted); });

            e.CanBeDeleted = canBeDeleted;
            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecDeleteFile(object Sender, CbfsDeleteFileEventArgs e)
        {
            // Deletion uses the file context alone; no handle context is attached.
            var eventParams = new CbfsEventParams(Sender, OpCode.DeleteFile, e.FileName)
                .WithFileContext(e.FileContext);

            var eventName = EventNames.GetEventName(eventParams);
            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.DeleteFile(eventParams.GetCbfsFileInfo(), eventName);
            });

            e.FileContext = eventParams.GetUpdatedFileContext();
        }

        private void OnSecRenameOrMoveFile(object Sender, CbfsRenameOrMoveFileEventArgs e)
        {
            // Rename and move use the file context alone; the target path comes from
            // e.NewFileName.
            var eventParams = new CbfsEventParams(Sender, OpCode.RenameOrMoveFile, e.FileName)
                .WithFileContext(e.FileContext);


            var eventName = EventNames.GetEventName(eventParams);

            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.RenameOrMoveFile(eventParams.GetCbfsFileInfo(), eventName, e.NewFileName);
            }, delegate { return "NewFileName '" + e.NewFileName + "'"; });

            e.FileContext = eventParams.GetUpdatedFileContext();

            // Set after every rename or move, whether the request succeeded or failed.
            _fastWriteResultPending = true;
        }

        // kommt wenn dateischreiben in allocationsize / kapazität reinreicht oder die datei kleiner wird
        private void OnSecSetFileSize(object Sender, CbfsSetFileSizeEventArgs e)
        {
            // Sent with the SetEndOfFile opcode; the new length is passed to the chain exactly as
            // the driver gave it.
            var eventParams = new CbfsEventParams(Sender, OpCode.SetEndOfFile, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            var eventName = EventNames.GetEventName(eventParams);
            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.SetFileSize(eventParams.GetCbfsFileInfo(), eventName, e.Size);
            }, delegate { return string.Format("Size '{0}'", e.Size); });

            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecSetAllocationSize(object Sender, CbfsSetAllocationSizeEventArgs e)
        {
            // Allocation size changes are passed to the chain exactly as the driver gives them,
            // together with the caller's event name.
            var eventParams = new CbfsEventParams(Sender, OpCode.SetAllocationSize, e.FileName)
                .WithFileContext(e.FileContext)
                .WithHandleContext(e.HandleContext, e.HandleInfo);

            var eventName = EventNames.GetEventName(eventParams);
            e.ResultCode = PerformAndReturn(eventParams, delegate
            {
                _currentFileSystem.SetAllocationSize(eventParams.GetCbfsFileInfo(), eventName, e.AllocationSize);
            }, delegate { return string.Format("Allocsize '{0}'", e.AllocationSize); });

            e.FileContext = eventParams.GetUpdatedFileContext();
            e.HandleContext = eventParams.GetUpdatedHandleContext();
        }

        private void OnSecGetVolumeSize(object Sender, CbfsGetVolumeSizeEventArgs e)
        {
            // Sizes are counted in sectors. Both stay 0 if the request fails.
            long totalSectors = 0;
            long availableSectors = 0;

            {
                e.ResultCode = PerformAndReturn(new CbfsEventParams(Sender, OpCode.GetVolumeSize, null), delegate
                {
                    _currentFileSystem.GetVolumeSize(ref totalSectors, ref availableSectors);
                }, delegate { return string.Format("Total '{0}', available '{1}'", totalSectors, availableSectors); });

                e.TotalSectors = totalSectors;
                e.AvailableSectors = availableSectors;
            }
        }

        /// <summary>
        /// Asks the chain to close the handles under path. This call does not take _lock.
        /// </summary>
        public void CloseHandles(string path)
        {
            _currentFileSystem.CloseHandles(path);
        }

        /// <summary>
        /// Runs one driver request and returns 0 on success or a native error code. Steps in order:
        /// optional eager log, user check for user-data opcodes, then the request under _lock, run
        /// inline for sync-context opcodes and on the runner thread otherwise. Any exception is
        /// reported to the delegate, logged and converted. The finally block logs timing and
        /// details and records the opcode.
        /// </summary>
        private int PerformAndReturn(CbfsEventParams eventParams, Action request, Func<string> details = null)
        {
            Stopwatch stopwatch = null;

            // Timing is measured only when logging is on; otherwise the stopwatch stays null.
            if (Log.Enabled)
            {
                stopwatch = new Stopwatch();
                stopwatch.Start();
            }

            // The process name is resolved only when logging is on and the opcode asks for it;
            // otherwise it is null.
            string tokenProcessName = Log.Enabled && eventParams.Opcode.ShouldLogProcessName() ? EventNames.GetEventName(eventParams) : null;
            SecurityIdentifier userSecurityIdentifier = null;
            try
            {
                // Eager logging writes an extra entry before the request, with default time
                // values. Its details closure runs before the request, so it shows the start
                // values of the ref locals.
                if (Log.Enabled && Log.EagerLogging)
                {
                    var userName = AuthIdHelper.GetUserName(GetOriginatorUserSecurityIdentifier());
                    var debugDetails = details != null ? details() : string.Empty;
                    Log.FileSystem.FileOp(tokenProcessName, eventParams.Opcode.ToString(), eventParams.FileName, eventParams.HandleInfo, eventParams.GetHandleContextAsHexNumber(), userName, default(DateTime),
                        default(TimeSpan), debugDetails);
                }

                // called from a different processes than the installer or by a the same user
                if (RequiredUserSecurityIdentifier != null && eventParams.Opcode.IsAccessingUserData())
                {
                    // The SID is kept so the finally block can reuse it instead of asking the
                    // driver again.
                    userSecurityIdentifier = GetOriginatorUserSecurityIdentifier();
                    if (!IsValidAccess(RequiredUserSecurityIdentifier, userSecurityIdentifier))
                    {
                        // This exception goes through the same catch as request failures, so the
                        // driver gets a converted error code rather than an exception.
                        throw new UnauthorizedAccessException();
                    }
                }

                lock (_lock)
                {
                    // on modified events we are not allowed to schedule modified events (stack overflow)
                    // which default file system does during read and write operations
                    if (eventParams.Opcode.IsRunningInSyncContext())
                    {
                        // Sync-context opcodes run on the driver's calling thread. All others are
                        // given to the runner, still while holding _lock.
                        request();
                    }
                    else
                    {
                        _runner.Run(request);
                    }
                }

                // 0 tells the driver the request succeeded.
                return 0;
            }
            catch (Exception e)
            {
                // The delegate is told first, with the original exception; then the exception is
                // logged and converted.
                HandleSecondaryExceptions(e);

                Log.FileSystem.Error(e);
                return ConvertExceptionToCBFSError(e).NativeErrorCode;
            }
            finally
            {
                if (Log.Enabled)
                {
                    var startTime = default(DateTime);
                    var duration = default(TimeSpan);
                    if (stopwatch != null)
                    {
                        stopwatch.Stop();
                        duration = stopwatch.Elapsed;
                        // The start time is rebuilt as the current time minus the measured
                        // duration.
                        startTime = DateTime.Now - duration;
                    }

                    // Reuses the SID from the access check. Otherwise it is fetched now, so a user
                    // name is logged even when no check ran.
                    var retrievedUserSecurityIdentifier = userSecurityIdentifier ?? GetOriginatorUserSecurityIdentifier();
                    var userName = AuthIdHelper.GetUserName(retrievedUserSecurityIdentifier);
                    var debugDetails = details != null ? details() : string.Empty;

                    Log.FileSystem.FileOp(tokenProcessName, eventParams.Opcode.ToString(), eventParams.FileName, eventParams.HandleInfo, eventParams.GetHandleContextAsHexNumber(), userName, startTime,
                        duration, debugDetails);
                }

                // Set in finally, so it records every request, whether it failed or not.
                _opCode = eventParams.Opcode;
            }
        }

        /// <summary>
        /// Checks in order: no required SID allows everything, an unknown caller is denied,
        /// LocalSystem is allowed, and any other caller must match the required SID exactly.
        /// </summary>
        private bool IsValidAccess(SecurityIdentifier requiredUserSecurityIdentifier, SecurityIdentifier currentSecurityIdentifier)
        {
            if (requiredUserSecurityIdentifier == null)
                return true;

            if (currentSecurityIdentifier == null)
                return false; // can't determine user

            if (currentSecurityIdentifier.IsWellKnown(WellKnownSidType.LocalSystemSid))
                // hard-coded for windows installer
                return true;

            return requiredUserSecurityIdentifier.Equals(currentSecurityIdentifier);
        }

        private FileSystemError ConvertExceptionToCBFSError(Exception exception)
        {
            // The first matching check wins. A FileSystemError is itself an exception that carries
            // its native code, so it is returned unchanged.
            if (exception is FileSystemError fileSystemException)
            {
                return fileSystemException;
            }

            if (exception is AccessDeniedException)
            {
                return new FileSystemError(87); // invalid parameter
            }

            if (exception is OnDemandException)
            {
                // A failed download keeps its own native code; any other on-demand exception gets
                // 59.
                return exception is OnDemandDownloadFailedException downloadException ? new FileSystemError(downloadException.NativeErrorCode) : new FileSystemError(59);
            }

            if (exception is ShortcutException shortcutException)
            {
                // Shortcut failures carry their own driver error code, which is used as it stands.
                return new FileSystemError(shortcutException.CBFSErrorCode);
            }

            // When no specific mapping applies, the code is taken from the exception. If that
            // lookup throws, code 1 stays and the exception is logged.
            var errorCode = 1u; // invalid function
            try
            {
                errorCode = Fenvivia.Common.Net45.Helpers.NativeMethods.GetCodeFromException(exception);
            }
            catch (Exception)
            {
                Log.FileSystem.Error(exception);
            }

            return new FileSystemError(errorCode);
        }

        /// <summary>
        /// Reads the token of the process behind the current driver request and turns it into a
        /// user SID. It returns null when the token value is unusable or the lookup throws.
        /// </summary>
        private SecurityIdentifier GetOriginatorUserSecurityIdentifier()
        {
            // requires additional privileges: SE_TCB_NAME
            var rawProcessHandle = IntPtr.Zero;
            try
            {
                rawProcessHandle = new IntPtr(GetOriginatorToken());

                // Both zero and -1 count as no token, and null is returned without a lookup.
                if (!IsValidPointerValue(rawProcessHandle)) return null;

                return AuthIdHelper.GetUserSecurityIdentifier(rawProcessHandle);
            }
            catch (Exception e)
            {
                Log.FileSystem.Error(e);
                Activity.TrackAlways(new SimpleNamedActivity("Could not determine user, proceed wit unknown user"));

                return null;
            }
            finally
            {
                // Closes the token handle only when it holds a usable value, also when the lookup
                // threw.
                if (IsValidPointerValue(rawProcessHandle))
                {
                    PipeNative.CloseHandle(rawProcessHandle);
                }
            }
        }

        private static bool IsValidPointerValue(IntPtr ptr)
        {
            // Zero means no handle, and -1 is the invalid-handle value Win32 calls return.
            return ptr != IntPtr.Zero && ptr != new IntPtr(-1);
        }

        #region SecondaryExceptionHandlingActionVersions

        /// <summary>Handles secondary exceptions (e.g. run a function when the volume is corrupted)</summary>
        /// <param name="exception">Exception to observe</param>
        private void HandleSecondaryExceptions(Exception exception)
        {
            // An on-demand exception that signals a completed download is not reported at all.
            // Other on-demand exceptions are converted before reporting. FileOperationsException
            // is reported at Error level and anything else at Info.
            if (exception is OnDemandException onDemand)
            {
                if (onDemand is OnDemandDownloadedException)
                {
                    return;
                }

                exception = onDemand.ConvertToFileOperationsException();
            }

            _delegate.OnFileSystemException(exception, exception is FileOperationsException ? DebugLevel.Error : DebugLevel.Info);
        }

        /// <summary>
        /// Formats times with the log's file-time format for the details strings.
        /// </summary>
        private static string ConvertDateTimeToString(DateTime dateTime) => dateTime.ToString(Log.FileTimeFormat);

        #endregion

        #region Delegation

        #region IFileSystem

        #region Getter/Setter

        /// <summary>
        /// The members in this region forward ICallbackFileSystem to the inherited driver
        /// component's properties and methods without changes.
        /// </summary>
        bool ICallbackFileSystem.Active
        {
            get { return Active; }
        }

        bool ICallbackFileSystem.FireAllOpenCloseEvents
        {
            get { return FireAllOpenCloseEvents; }
            set => FireAllOpenCloseEvents = value;
        }

        bool ICallbackFileSystem.UseCaseSensitiveFileNames
        {
            get { return UseCaseSensitiveFileNames; }
            set => UseCaseSensitiveFileNames = value;
        }

        bool ICallbackFileSystem.MetadataCacheEnabled
        {
            get { return MetadataCacheEnabled; }
            set => MetadataCacheEnabled = value;
        }

        bool ICallbackFileSystem.NonExistentFilesCacheEnabled
        {
            get { return NonExistentFilesCacheEnabled; }
            set => NonExistentFilesCacheEnabled = value;
        }

        bool ICallbackFileSystem.SerializeEvents
        {
            get { return SerializeEvents; }
            set => SerializeEvents = value;
        }

        int ICallbackFileSystem.StorageCharacteristics
        {
            get { return StorageCharacteristics; }
            set => StorageCharacteristics = value;
        }

        bool ICallbackFileSystem.StoragePresent
        {
            get { return StoragePresent; }
        }

        #endregion

        void ICallbackFileSystem.AddMountingPoint(string physicalPath, int mountingFlags, long allocationFlags)
        {
            AddMountingPoint(physicalPath, mountingFlags, allocationFlags);
        }

        void ICallbackFileSystem.CreateStorage()
        {
            CreateStorage();
        }

        void ICallbackFileSystem.RemoveMountingPoint(int token, string physicalPath, int unmountingFlags, long allocationFlags) => RemoveMountingPoint(token, physicalPath, unmountingFlags, allocationFlags);

        void ICallbackFileSystem.DeleteStorage(bool ForceUnmount)
        {
            DeleteStorage(ForceUnmount);
        }

        void ICallbackFileSystem.MountMedia(int token)
        {
            MountMedia(token);
        }

        void ICallbackFileSystem.UnmountMedia(bool ForceUnmount) => UnmountMedia(ForceUnmount);

        /// <summary>
        /// Unlike the public NotifyDirectoryChange, this calls the driver without checking
        /// _isMounted.
        /// </summary>
        bool ICallbackFileSystem.NotifyDirectoryChange(string filename, int action, bool wait) => base.NotifyDirectoryChange(filename, action, wait);

        #endregion

        #endregion

        #region SendReport

        /// <summary>
        /// Tries to read from a file with invalid handles.
        /// To ensure system stability, try to open the file again to ensure it will be closed.
        /// </summary>
        /// <param name="e">Arguments of the read request.</param>
        /// <param name="exception">The invalid handle exception of the request.</param>
        /// <param name="processName">Process name related to the caller.</param>
        private void SendReportThenTryReadAndForceToBeClosedFileSystemAgain(CbfsReadFileEventArgs e, InvalidHandleException exception, string processName)
        {
            // Reopens the file for reading under the file context carried by the exception and
            // builds a temporary file context that holds only that handle. It then repeats the
            // read into the driver's buffer and sets BytesRead. A failure is tracked and rethrown
            // to the runner.
            SecFile file = null;
            try
            {
                file = _currentFileSystem.OpenSecFile(exception.FileContext, e.FileName, FileMode.Open, FileAccess.Read, processName);

                var fileContext = new FileContext(exception.FileContext, processName)
                {
                    // We add one handle context to finalize the registration; however that handle is NOT registered to be closed in the driver.
                    Handles = { new HandleContext(file) }
                };

                // The CBFileInfo carries the temporary context's pointer, so the chain's ReadFile
                // resolves the reopened handle instead of the released one.
                var fileInfo = new CBFileInfo(e.FileName, fileContext.GetIntPtr());

                var bytesRead = 0;
                var buffer = new byte[e.BytesToRead];
                _currentFileSystem.ReadFile(fileInfo, e.Position, buffer, (int)e.BytesToRead, ref bytesRead);
                Marshal.Copy(buffer, 0, e.Buffer, bytesRead);
                e.BytesRead = bytesRead;
            }
            catch (Exception)
            {
                Activity.TrackAlways(new SimpleNamedActivity("Failed retry to read file with invalid handle"));
                throw;
            }
            finally
            {
                try
                {
                    // The reopened file is closed in its own try, so a close failure is only
                    // logged and does not replace an exception from the read.
                    file?.CloseFile(false);
                }
                catch (Exception closeException)
                {
                    Log.FileSystem.Warn(closeException);
                }
            }
        }

        /// <summary>
        /// Tries to write to a file with invalid handles.
        /// To ensure system stability, try to open the file again to ensure it will be closed.
        /// </summary>
        /// <param name="eventParams">Parameters from the request.</param>
        /// <param name="e">Arguments of the write request.</param>
        /// <param name="exception">The invalid handle exception of the request.</param>
        /// <param name="processName">Process name related to the caller.</param>
        private void SendReportThenTryWriteAndForceAgainToBeClosedFileSystemAgain(CbfsEventParams eventParams, CbfsWriteFileEventArgs e, InvalidHandleException exception, string processName)
        {
            // Every stream still open under this file context is closed before the retry, so the
            // write-only reopen does not collide with them. Each is reopened in the finally block
            // with its original rights, share, flags and attributes; a creating or truncating mode
            // becomes Open, so the content just written is kept.
            var openFiles = ((FileContext)CbfsContext.GetContextFromIntPtr(eventParams.GetCbfsFileInfo().UserContext))
                            .Handles.Select(handle => handle.SecFile)
                            .Where(x => x != null)
                            .ToList();

            // Each stream in the file context is closed and flagged IsClosed before the write-only
            // reopen. The flag returns to false only after a successful reopen in the finally
            // block.
            foreach (var secFile in openFiles)
            {
                secFile.Stream.Close();
                secFile.IsClosed = true;
                Log.FileSystem.Info($"Attempt force to close file-stream: {secFile.Stream.GetHashCode()}", null);
            }

            SecFile file = null;
            try
            {
                // Opened for writing only, under the file context carried by the exception; the
                // write below goes through a temporary context that holds just this handle.
                file = _currentFileSystem.OpenSecFile(exception.FileContext, e.FileName, FileMode.Open, FileAccess.Write, processName);

                var fileContext = new FileContext(exception.FileContext, processName)
                {
                    // We add one handle context to finalize the registration; however that handle is NOT registered to be closed in the driver.
                    Handles = { new HandleContext(file) }
                };

                var fileInfo = new CBFileInfo(e.FileName, fileContext.GetIntPtr());

                var bytesWritten = 0;
                var bytes = new byte[e.BytesToWrite];
                Marshal.Copy(e.Buffer, bytes, 0, (int)e.BytesToWrite);
                _currentFileSystem.WriteFile(fileInfo, e.Position, bytes, (int)e.BytesToWrite, ref bytesWritten);
                e.BytesWritten = bytesWritten;
            }
            catch (Exception)
            {
                // With no known process name, the delegate is also told that a delayed write
                // failed for the drive, in addition to the tracked activity.
                if (string.IsNullOrWhiteSpace(processName))
                {
                    _delegate.OnDelayedWriteFailed(Path.Combine(DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter));
                    Activity.TrackAlways(new SimpleNamedActivity("Failed retry to write file with invalid handle - process unknown"));
                }
                else
                {
                    Activity.TrackAlways(new SimpleNamedActivity("Failed retry to write file with invalid handle"));
                }

                throw;
            }
            finally
            {
                try
                {
                    file?.CloseFile(false);
                }
                catch (Exception closeException)
                {
                    Log.FileSystem.Warn(closeException);
                }

                // A stream that fails to reopen is logged and tracked, keeps IsClosed true, and
                // the loop continues with the remaining streams.
                foreach (var secFile in openFiles)
                {
                    try
                    {
                        secFile.Stream = File.Open(secFile.FullPath, secFile.Mode == FileMode.OpenOrCreate ? secFile.Mode : FileMode.Open, secFile.Rights, secFile.Share, secFile.Flags, secFile.Attributes);
                        secFile.IsClosed = false;

                        Log.FileSystem.Info($"Reopen stream: {secFile.Stream.GetHashCode()}", null);
                    }
                    catch (Exception exception1)
                    {
                        Log.FileSystem.Warn(exception1);
                        Activity.TrackAlways(new SimpleNamedActivity("Failed reopening file after retried write operation"));
                    }
                }
            }
        }

        #endregion
    }
}
