// Stands in for CBFS Connect (callback.CBFSConnect), the commercial kernel driver behind the
// encrypted virtual drive, which is not served. No device is made: the stand-in keeps the state of
// the storage it manages (created, media mounted, mounting points, open files and handles) and,
// when a caller opens, reads, writes, lists, renames or deletes through the methods at the end,
// it raises the registered callbacks as the driver does for an application's request and hands
// back what the file system answered (a failure as CBFSConnectCbfsException with its code).
// The product id and runtime licence are taken as given.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

namespace callback.CBFSConnect
{
    public enum CbfsFileCaches
    {
        cfcDisabled = 0,
        cfcMemory = 1
    }

    /// <summary>A driver error: Code is the Win32 error code.</summary>
    public class CBFSConnectCbfsException : Exception
    {
        public CBFSConnectCbfsException(int code, string message) : base(message)
        {
            Code = code;
        }

        public int Code { get; }
    }

    public class MountingPoint
    {
        public string Name { get; set; }
        public int Flags { get; set; }
        public long AuthenticationId { get; set; }
    }

    public class Cbfs
    {
        private const int ErrorFileNotFound = 2;
        private const int ErrorAccessDenied = 5;
        private const int ErrorInvalidHandle = 6;
        private const int ErrorNotReady = 21;
        private const int ErrorAlreadyAssigned = 85;
        private const int ErrorBusy = 170;

        // Mounting points are names in the system, so they are taken across every storage.
        private static readonly HashSet<string> UsedMountingPoints = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        private readonly object _lock = new object();
        private readonly Dictionary<string, string> _config = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        private readonly Dictionary<string, OpenedFile> _openFiles = new Dictionary<string, OpenedFile>();
        private readonly Dictionary<long, string> _handles = new Dictionary<long, string>();
        private string _productId;
        private long _nextHandle;

        private class OpenedFile
        {
            public IntPtr FileContext;
            public readonly Dictionary<long, IntPtr> HandleContexts = new Dictionary<long, IntPtr>();
        }

        public event EventHandler<CbfsErrorEventArgs> OnError;
        public event EventHandler<CbfsMountEventArgs> OnMount;
        public event EventHandler<CbfsUnmountEventArgs> OnUnmount;
        public event EventHandler<CbfsEjectedEventArgs> OnEjected;
        public event EventHandler<CbfsGetVolumeSizeEventArgs> OnGetVolumeSize;
        public event EventHandler<CbfsGetVolumeLabelEventArgs> OnGetVolumeLabel;
        public event EventHandler<CbfsSetVolumeLabelEventArgs> OnSetVolumeLabel;
        public event EventHandler<CbfsGetVolumeIdEventArgs> OnGetVolumeId;
        public event EventHandler<CbfsCreateFileEventArgs> OnCreateFile;
        public event EventHandler<CbfsOpenFileEventArgs> OnOpenFile;
        public event EventHandler<CbfsCloseFileEventArgs> OnCloseFile;
        public event EventHandler<CbfsCleanupFileEventArgs> OnCleanupFile;
        public event EventHandler<CbfsGetFileInfoEventArgs> OnGetFileInfo;
        public event EventHandler<CbfsEnumerateDirectoryEventArgs> OnEnumerateDirectory;
        public event EventHandler<CbfsCloseDirectoryEnumerationEventArgs> OnCloseDirectoryEnumeration;
        public event EventHandler<CbfsEnumerateNamedStreamsEventArgs> OnEnumerateNamedStreams;
        public event EventHandler<CbfsCloseNamedStreamsEnumerationEventArgs> OnCloseNamedStreamsEnumeration;
        public event EventHandler<CbfsSetAllocationSizeEventArgs> OnSetAllocationSize;
        public event EventHandler<CbfsSetFileSizeEventArgs> OnSetFileSize;
        public event EventHandler<CbfsSetFileAttributesEventArgs> OnSetFileAttributes;
        public event EventHandler<CbfsCanFileBeDeletedEventArgs> OnCanFileBeDeleted;
        public event EventHandler<CbfsDeleteFileEventArgs> OnDeleteFile;
        public event EventHandler<CbfsRenameOrMoveFileEventArgs> OnRenameOrMoveFile;
        public event EventHandler<CbfsReadFileEventArgs> OnReadFile;
        public event EventHandler<CbfsWriteFileEventArgs> OnWriteFile;
        public event EventHandler<CbfsFlushFileEventArgs> OnFlushFile;

        public string RuntimeLicense { get; set; }
        public string FileSystemName { get; set; }
        public bool FireAllOpenCloseEvents { get; set; }
        public bool UseCaseSensitiveFileNames { get; set; }
        public bool SerializeEvents { get; set; }
        public bool SerializeAccess { get; set; }
        public bool UseReparsePoints { get; set; }
        public bool UseWindowsSecurity { get; set; }
        public bool UseAlternateDataStreams { get; set; }
        public CbfsFileCaches FileCache { get; set; }
        public bool MetadataCacheEnabled { get; set; }
        public bool NonExistentFilesCacheEnabled { get; set; }
        public int StorageType { get; set; }
        public string StorageGUID { get; set; }
        public int StorageCharacteristics { get; set; }

        /// <summary>The process a request comes from, as the caller of the request methods names it.</summary>
        public string OriginatorProcessName { get; set; } = string.Empty;

        public bool StoragePresent { get; private set; }

        public bool Active { get; private set; }

        public List<MountingPoint> MountingPoints { get; } = new List<MountingPoint>();

        #region Driver control

        public void Initialize(string productId)
        {
            if (string.IsNullOrEmpty(productId))
            {
                throw new CBFSConnectCbfsException(ErrorNotReady, "No product id");
            }

            _productId = productId;
        }

        /// <summary>Sets "name = value" and answers the value now held for the name.</summary>
        public string Config(string configurationString)
        {
            var parts = configurationString.Split(new[] { '=' }, 2);
            var name = parts[0].Trim();
            if (parts.Length == 2)
            {
                _config[name] = parts[1].Trim();
            }

            return _config.TryGetValue(name, out var value) ? value : string.Empty;
        }

        public void CreateStorage()
        {
            lock (_lock)
            {
                RequireInitialized();
                StoragePresent = true;
            }
        }

        public void MountMedia(int timeout)
        {
            lock (_lock)
            {
                RequireInitialized();
                if (!StoragePresent)
                {
                    throw new CBFSConnectCbfsException(ErrorNotReady, "No storage to mount the media in");
                }
            }

            Raise(OnMount, new CbfsMountEventArgs(), nameof(OnMount));
            Active = true;
        }

        public void AddMountingPoint(string mountingPoint, int flags, long authenticationId)
        {
            lock (_lock)
            {
                if (!Active)
                {
                    throw new CBFSConnectCbfsException(ErrorNotReady, "No media mounted");
                }

                lock (UsedMountingPoints)
                {
                    if (!UsedMountingPoints.Add(MountingPointKey(mountingPoint, authenticationId)))
                    {
                        throw new CBFSConnectCbfsException(ErrorAlreadyAssigned, "The mounting point is in use: " + mountingPoint);
                    }
                }

                MountingPoints.Add(new MountingPoint { Name = mountingPoint, Flags = flags, AuthenticationId = authenticationId });
            }
        }

        /// <summary>Removes the mounting point at index, or the one named when index is negative.</summary>
        public void RemoveMountingPoint(int index, string mountingPoint, int flags, long authenticationId)
        {
            lock (_lock)
            {
                if (index < 0)
                {
                    index = MountingPoints.FindIndex(point => string.Equals(point.Name, mountingPoint, StringComparison.OrdinalIgnoreCase) && point.AuthenticationId == authenticationId);
                }

                if (index < 0 || index >= MountingPoints.Count)
                {
                    throw new CBFSConnectCbfsException(ErrorFileNotFound, "No such mounting point");
                }

                var point = MountingPoints[index];
                MountingPoints.RemoveAt(index);
                lock (UsedMountingPoints)
                {
                    UsedMountingPoints.Remove(MountingPointKey(point.Name, point.AuthenticationId));
                }
            }
        }

        public void UnmountMedia(bool forceUnmount)
        {
            lock (_lock)
            {
                if (!Active)
                {
                    return;
                }

                if (_handles.Count > 0 && !forceUnmount)
                {
                    throw new CBFSConnectCbfsException(ErrorBusy, "Files are open on the media");
                }

                while (MountingPoints.Count > 0)
                {
                    RemoveMountingPoint(MountingPoints.Count - 1, null, 0, 0);
                }

                _openFiles.Clear();
                _handles.Clear();
            }

            Active = false;
            Raise(OnUnmount, new CbfsUnmountEventArgs(), nameof(OnUnmount));
        }

        public void DeleteStorage(bool forceUnmount)
        {
            UnmountMedia(forceUnmount);
            StoragePresent = false;
        }

        /// <summary>The media was taken away by the system (it raises OnEjected; the storage stays).</summary>
        public void EjectMedia()
        {
            lock (_lock)
            {
                Active = false;
            }

            Raise(OnEjected, new CbfsEjectedEventArgs(), nameof(OnEjected));
        }

        public bool NotifyDirectoryChange(string fileName, int action, bool wait)
        {
            return Active;
        }

        /// <summary>No security token of the requesting process is available here.</summary>
        public long GetOriginatorToken()
        {
            return 0;
        }

        public string GetOriginatorProcessName()
        {
            return OriginatorProcessName;
        }

        #endregion

        #region Requests as an application makes them

        /// <summary>Opens (or, with create, creates) a file or directory and answers the handle.</summary>
        public long OpenFile(string fileName, int desiredAccess, int attributes, int shareMode, bool create)
        {
            var args = create ? new CbfsCreateFileEventArgs() : new CbfsOpenFileEventArgs();
            args.FileName = fileName;
            args.DesiredAccess = desiredAccess;
            args.Attributes = attributes;
            args.ShareMode = shareMode;

            lock (_lock)
            {
                RequireActive();
                args.HandleInfo = ++_nextHandle;
                args.FileContext = _openFiles.TryGetValue(Key(fileName), out var open) ? open.FileContext : IntPtr.Zero;
            }

            if (create)
            {
                Raise(OnCreateFile, args, nameof(OnCreateFile));
            }
            else
            {
                Raise(OnOpenFile, (CbfsOpenFileEventArgs)args, nameof(OnOpenFile));
            }

            lock (_lock)
            {
                if (!_openFiles.TryGetValue(Key(fileName), out var open))
                {
                    _openFiles[Key(fileName)] = open = new OpenedFile();
                }

                open.FileContext = args.FileContext;
                open.HandleContexts[args.HandleInfo] = args.HandleContext;
                _handles[args.HandleInfo] = fileName;
            }

            return args.HandleInfo;
        }

        public int ReadFile(long handle, long position, byte[] buffer, int count)
        {
            var args = FillFor(new CbfsReadFileEventArgs { Position = position, BytesToRead = count }, handle);
            args.Buffer = Marshal.AllocHGlobal(Math.Max(count, 1));
            try
            {
                Raise(OnReadFile, args, nameof(OnReadFile));
                Keep(args);
                Marshal.Copy(args.Buffer, buffer, 0, (int)args.BytesRead);
                return (int)args.BytesRead;
            }
            finally
            {
                Marshal.FreeHGlobal(args.Buffer);
            }
        }

        public int WriteFile(long handle, long position, byte[] data, int count)
        {
            var args = FillFor(new CbfsWriteFileEventArgs { Position = position, BytesToWrite = count }, handle);
            args.Buffer = Marshal.AllocHGlobal(Math.Max(count, 1));
            try
            {
                Marshal.Copy(data, 0, args.Buffer, count);
                Raise(OnWriteFile, args, nameof(OnWriteFile));
                Keep(args);
                return (int)args.BytesWritten;
            }
            finally
            {
                Marshal.FreeHGlobal(args.Buffer);
            }
        }

        public void SetFileSize(long handle, long size)
        {
            var args = FillFor(new CbfsSetFileSizeEventArgs { Size = size }, handle);
            Raise(OnSetFileSize, args, nameof(OnSetFileSize));
            Keep(args);
        }

        public void FlushFile(long handle)
        {
            Raise(OnFlushFile, FillFor(new CbfsFlushFileEventArgs(), handle), nameof(OnFlushFile));
        }

        /// <summary>Closes the handle: cleanup, then close; the file's context goes with its last handle.</summary>
        public void CloseFile(long handle)
        {
            var cleanup = FillFor(new CbfsCleanupFileEventArgs(), handle);
            Raise(OnCleanupFile, cleanup, nameof(OnCleanupFile));
            Keep(cleanup);

            var close = FillFor(new CbfsCloseFileEventArgs(), handle);
            lock (_lock)
            {
                _handles.Remove(handle);
                var open = _openFiles[Key(close.FileName)];
                open.HandleContexts.Remove(handle);
                if (open.HandleContexts.Count == 0)
                {
                    _openFiles.Remove(Key(close.FileName));
                }
            }

            Raise(OnCloseFile, close, nameof(OnCloseFile));
        }

        public CbfsGetFileInfoEventArgs GetFileInfo(string fileName)
        {
            RequireActive();
            var args = new CbfsGetFileInfoEventArgs { FileName = fileName };
            Raise(OnGetFileInfo, args, nameof(OnGetFileInfo));
            return args;
        }

        /// <summary>Lists a directory: one request per entry until none is found, then the listing is closed.</summary>
        public List<CbfsEnumerateDirectoryEventArgs> EnumerateDirectory(string directoryName, string mask)
        {
            IntPtr directoryContext;
            lock (_lock)
            {
                RequireActive();
                directoryContext = _openFiles.TryGetValue(Key(directoryName), out var open) ? open.FileContext : IntPtr.Zero;
            }

            var entries = new List<CbfsEnumerateDirectoryEventArgs>();
            var enumerationContext = IntPtr.Zero;
            try
            {
                while (true)
                {
                    var args = new CbfsEnumerateDirectoryEventArgs
                    {
                        DirectoryName = directoryName,
                        DirectoryContext = directoryContext,
                        EnumerationContext = enumerationContext,
                        Mask = mask,
                        Restart = entries.Count == 0
                    };
                    Raise(OnEnumerateDirectory, args, nameof(OnEnumerateDirectory));
                    directoryContext = args.DirectoryContext;
                    enumerationContext = args.EnumerationContext;
                    if (!args.FileFound)
                    {
                        return entries;
                    }

                    entries.Add(args);
                }
            }
            finally
            {
                Raise(OnCloseDirectoryEnumeration, new CbfsCloseDirectoryEnumerationEventArgs
                {
                    DirectoryName = directoryName,
                    DirectoryContext = directoryContext,
                    EnumerationContext = enumerationContext
                }, nameof(OnCloseDirectoryEnumeration));
            }
        }

        public void RenameOrMoveFile(string fileName, string newFileName)
        {
            RequireActive();
            Raise(OnRenameOrMoveFile, new CbfsRenameOrMoveFileEventArgs { FileName = fileName, NewFileName = newFileName, FileContext = ContextOf(fileName) }, nameof(OnRenameOrMoveFile));
        }

        /// <summary>Deletes a file or an empty directory if the file system lets it go.</summary>
        public void DeleteFile(string fileName)
        {
            RequireActive();
            var ask = new CbfsCanFileBeDeletedEventArgs { FileName = fileName, FileContext = ContextOf(fileName) };
            Raise(OnCanFileBeDeleted, ask, nameof(OnCanFileBeDeleted));
            if (!ask.CanBeDeleted)
            {
                throw new CBFSConnectCbfsException(ErrorAccessDenied, "The file can't be deleted: " + fileName);
            }

            Raise(OnDeleteFile, new CbfsDeleteFileEventArgs { FileName = fileName, FileContext = ContextOf(fileName) }, nameof(OnDeleteFile));
        }

        #endregion

        private void RequireInitialized()
        {
            if (_productId == null)
            {
                throw new CBFSConnectCbfsException(ErrorNotReady, "The driver is not initialized");
            }
        }

        private void RequireActive()
        {
            if (!Active)
            {
                throw new CBFSConnectCbfsException(ErrorNotReady, "No media mounted");
            }
        }

        private string Key(string fileName)
        {
            return UseCaseSensitiveFileNames ? fileName : fileName.ToUpperInvariant();
        }

        private static string MountingPointKey(string mountingPoint, long authenticationId)
        {
            return mountingPoint + "|" + authenticationId;
        }

        private IntPtr ContextOf(string fileName)
        {
            lock (_lock)
            {
                return _openFiles.TryGetValue(Key(fileName), out var open) ? open.FileContext : IntPtr.Zero;
            }
        }

        private T FillFor<T>(T args, long handle) where T : CbfsFileEventArgs
        {
            lock (_lock)
            {
                RequireActive();
                if (!_handles.TryGetValue(handle, out var fileName))
                {
                    throw new CBFSConnectCbfsException(ErrorInvalidHandle, "No such handle");
                }

                var open = _openFiles[Key(fileName)];
                args.FileName = fileName;
                args.FileContext = open.FileContext;
                args.HandleInfo = handle;
                args.HandleContext = open.HandleContexts[handle];
                return args;
            }
        }

        /// <summary>Keeps the contexts the file system handed back for the file and the handle.</summary>
        private void Keep(CbfsFileEventArgs args)
        {
            lock (_lock)
            {
                if (_openFiles.TryGetValue(Key(args.FileName), out var open))
                {
                    open.FileContext = args.FileContext;
                    open.HandleContexts[args.HandleInfo] = args.HandleContext;
                }
            }
        }

        private void Raise<T>(EventHandler<T> handler, T args, string callback) where T : CbfsEventArgs
        {
            handler?.Invoke(this, args);
            if (args.ResultCode != 0)
            {
                throw new CBFSConnectCbfsException(args.ResultCode, callback + " failed with code " + args.ResultCode);
            }
        }
    }
}
