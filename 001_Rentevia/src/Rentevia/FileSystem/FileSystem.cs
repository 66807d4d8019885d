using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Core;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF.BCApp;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using DateTime = System.DateTime;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using FileMode = Fenvivia.Common.IO.FileMode;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// The drive's own file system at the end of the filter chain. The drive's root lists the
    /// locations; every other path is resolved to its item in the location (SecPath) and served
    /// through SecFile, which writes encrypted and reads plain. Listings show the decrypted names
    /// and remember which physical item each one stands for.
    /// </summary>
    public class FileSystem : IFileSystem
    {
        private const int SectorSize = 512;

        private readonly Volume _volume;
        private readonly IFileSystemDelegate _delegate;
        private readonly IEncryptionService _encryptionService = ServicesHolder.EncryptionService;
        private readonly Core.UserManagement.IUserManagementService _userManagementService = ServicesHolder.UserManagementService;
        private readonly IVolumeSettings _settings = DefaultRenteviaSettings.Instance.VolumeSettings;

        /// <summary>Every file context the driver holds, so handles can be closed by path.</summary>
        private readonly List<FileContext> _openFiles = new List<FileContext>();

        public FileSystem(Volume volume, IFileSystemDelegate @delegate)
        {
            _volume = volume;
            _delegate = @delegate;
        }

        public override string ToString()
        {
            return GetType().Name;
        }

        #region Paths

        public string GetPath(string relativeVirtualPath, bool isFile, bool caseInsensitiveFilename = true)
        {
            var components = Path.Split(relativeVirtualPath ?? string.Empty);
            if (components.Length == 0)
            {
                return null;
            }

            var secPath = new SecPath(relativeVirtualPath, caseInsensitiveFilename);
            if (secPath.DesktopLocation == null)
            {
                return null;
            }

            if (components.Length == 1)
            {
                return secPath.DesktopLocation.Path;
            }

            var physicalPath = secPath.PhysicalPath;
            if (Path.Exists(physicalPath))
            {
                return physicalPath;
            }

            // An item whose name is encrypted is found by its decrypted name in the folder above.
            var physicalDirectory = Path.GetDirectoryName(physicalPath);
            var match = Directory.Exists(physicalDirectory)
                ? Directory.GetFileSystemEntryInfos(physicalDirectory, false).FirstOrDefault(info => ToVirtualName(info.FileName).CaseInsensitiveEquals(components.Last()))
                : null;
            if (match == null)
            {
                return physicalPath;
            }

            PathComponentCache.GetInstance().TryAddToComponents(match.FullPath, relativeVirtualPath);
            return match.FullPath;
        }

        public string GetPath(string filename)
        {
            return GetPath(filename, true);
        }

        public string GetPath(CBFileInfo fileInfo, bool? isFile = null)
        {
            return GetPath(fileInfo.FileName, isFile ?? true);
        }

        private string ToVirtualName(string physicalName)
        {
            return FileSystemUtils.DecodePath(physicalName, _userManagementService.CurrentUser, _encryptionService);
        }

        private static int GetDepth(string virtualPath)
        {
            return Path.Split(virtualPath ?? string.Empty).Length;
        }

        #endregion

        #region Open and close

        public void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode)
        {
            var creating = mode == FileMode.Create || mode == FileMode.CreateNew;
            var isDirectory = attributes.HasFlag(FileAttributes.Directory);
            var depth = GetDepth(fileName);
            HandleContext handle = null;

            // The drive's root holds only the locations: nothing can be made there.
            if (creating && depth <= 1)
            {
                _delegate.OnItemFailedToCreateInRoot(fileName, processName, isDirectory);
                throw new UnauthorizedAccessException();
            }

            if (depth >= 1)
            {
                var physicalPath = GetPath(fileName, !isDirectory);
                if (physicalPath == null || (depth == 1 && FileSystemUtils.ShouldDenyRootAccess(fileName, processName)))
                {
                    throw new System.IO.FileNotFoundException(null, fileName);
                }

                if (creating && isDirectory)
                {
                    // A folder made in an encrypted folder is encrypted as well.
                    var createdPath = ServicesHolder.SecEncryptionService.CreateDirectory(physicalPath, _encryptionService.IsEncryptedParent(physicalPath));
                    PathComponentCache.GetInstance().TryAddToComponents(createdPath, fileName);
                }
                else if (creating)
                {
                    // What is written through the drive is stored encrypted.
                    var encryptedPath = Path.Combine(Path.GetDirectoryName(physicalPath), FilenameHelper.AddRenteviaExtension(Path.GetFileName(fileName)));
                    handle = new HandleContext(Open(encryptedPath, mode, desiredAccess, shareMode, flags, attributes));
                    PathComponentCache.GetInstance().TryAddToComponents(handle.SecFile.FullPath, fileName);
                }
                else if (File.Exists(physicalPath))
                {
                    handle = new HandleContext(Open(physicalPath, mode, desiredAccess, shareMode, flags, attributes));
                }
                else if (!Directory.Exists(physicalPath))
                {
                    throw new System.IO.FileNotFoundException(null, fileName);
                }
            }

            var context = (FileContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
            if (context == null)
            {
                context = new FileContext(fileName, processName);
                fileInfo.UserContext = context.GetIntPtr();
                lock (_openFiles)
                {
                    _openFiles.Add(context);
                }
            }

            if (handle != null)
            {
                handle.WasReused = context.Handles.Any();
                context.Handles.Add(handle);
            }

            handleInfo.UserContext = (handle ?? (CbfsContext)new EmptyContext()).GetIntPtr();
        }

        public SecFile OpenSecFile(string physicalPath, string virtualPath, FileMode mode, FileSystemRights rights, string processName)
        {
            return Open(physicalPath, mode, rights, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal);
        }

        private SecFile Open(string physicalPath, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            // A file that waits to be closed with the same rights is taken up again.
            var delayed = mode == FileMode.Open ? SecFileDelayedCloseHandler.Current.GetAndRemove(physicalPath, rights, share) : null;
            return delayed ?? new SecFile(physicalPath, DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalPath), mode, rights, share, flags, attributes, null, true);
        }

        public void CleanupFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            var handle = CbfsContext.GetContextFromIntPtr(handleInfo.UserContext) as HandleContext;
            if (handle?.SecFile != null && !handle.SecFile.IsClosed && handle.SecFile.Stream.CanWrite)
            {
                handle.SecFile.FlushFile();
            }
        }

        public void CloseFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            var context = (FileContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
            var handle = CbfsContext.GetContextFromIntPtr(handleInfo.UserContext);

            if (handle is HandleContext handleContext)
            {
                context?.Handles.Remove(handleContext);
                if (!handleContext.SecFile.IsClosed)
                {
                    handleContext.SecFile.CloseFile(true);
                }
            }

            if (handleInfo.UserContext != IntPtr.Zero)
            {
                handleInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(handleInfo.UserContext);
            }

            // The file's context goes with its last handle.
            if (context != null && !context.Handles.Any())
            {
                lock (_openFiles)
                {
                    _openFiles.Remove(context);
                }

                fileInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(fileInfo.UserContext);
            }
        }

        public void CloseHandles(string path)
        {
            List<HandleContext> handles;
            lock (_openFiles)
            {
                handles = _openFiles.SelectMany(context => context.Handles).Where(handle => !handle.SecFile.IsClosed && Path.IsParentOrEqual(path, handle.SecFile.FullPath)).ToList();
            }

            // The driver keeps its handles; a later request on one of them finds it closed.
            foreach (var handle in handles)
            {
                handle.SecFile.CloseFile(false);
            }
        }

        #endregion

        #region Content

        /// <summary>
        /// The open handle of the file that has the rights a request needs. A handle that was closed
        /// meanwhile (CloseHandles) can't serve it.
        /// </summary>
        private SecFile GetFile(CBFileInfo fileInfo, FileSystemRights rights)
        {
            var context = (FileContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
            var handle = context?.Handles.FirstOrDefault(h => !h.SecFile.IsClosed && h.Contains(rights));
            if (handle == null)
            {
                throw new InvalidHandleException(context?.Handles.FirstOrDefault()?.SecFile.FullPath ?? GetPath(fileInfo.FileName));
            }

            return handle.SecFile;
        }

        public void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
        {
            bytesRead = GetFile(fileInfo, FileSystemRights.ReadData).ReadFile(offset, buffer, bytesToRead);
        }

        public void WriteFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToWrite, ref int bytesWritten)
        {
            bytesWritten = GetFile(fileInfo, FileSystemRights.WriteData).WriteFile(offset, buffer, bytesToWrite);
        }

        public void SetFileSize(CBFileInfo fileInfo, string processName, long length)
        {
            GetFile(fileInfo, FileSystemRights.WriteData).SetEndOfFile(length);
        }

        public void SetAllocationSize(CBFileInfo fileInfo, string processName, long length)
        {
            // The space a file takes is the location's business; only its length is kept.
        }

        public void FlushFile()
        {
            List<HandleContext> handles;
            lock (_openFiles)
            {
                handles = _openFiles.SelectMany(context => context.Handles).ToList();
            }

            foreach (var handle in handles.Where(h => !h.SecFile.IsClosed && h.SecFile.Stream.CanWrite))
            {
                handle.SecFile.FlushFile(true);
            }
        }

        public void FlushFile(CBFileInfo fileInfo)
        {
            var context = (FileContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
            foreach (var handle in context?.Handles.Where(h => !h.SecFile.IsClosed && h.SecFile.Stream.CanWrite) ?? Enumerable.Empty<HandleContext>())
            {
                handle.SecFile.FlushFile(true);
            }
        }

        #endregion

        #region Information

        public void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime,
            ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref int hardLinkCount, ref string shortFileName, ref string realFileName, ref bool? isEncrypted,
            ref OnDemandState? onDemandState)
        {
            fileExists = false;
            var depth = GetDepth(fileName);
            if (depth == 0)
            {
                fileExists = true;
                fileAttributes = (uint)FileAttributes.Directory;
                hardLinkCount = 1;
                realFileName = string.Empty;
                return;
            }

            if (depth == 1 && FileSystemUtils.ShouldDenyRootAccess(fileName, processName))
            {
                return;
            }

            var physicalPath = GetPath(fileName);
            var info = physicalPath == null ? null : File.GetFileSystemEntryInfo(physicalPath);
            if (info == null || FilenameHelper.IsRenteviaHeaderFilename(info.FileName))
            {
                return;
            }

            fileExists = true;
            hardLinkCount = 1;
            realFileName = depth == 1 ? Path.GetFileName(fileName) : ToVirtualName(info.FileName);
            isEncrypted = FilenameHelper.HasRenteviaExtension(info.FileName);
            SetMetadata(info, depth == 1, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileAttributes);
            changeTime = lastWriteTime;
        }

        public void EnumerateDirectory(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, string processName, string mask, bool restart, ref bool fileFound,
            ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long size, ref long allocationSize,
            ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            var isRoot = GetDepth(fileInfo.FileName) == 0;
            var context = (DirectoryEnumerationContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext);
            if (context == null)
            {
                context = isRoot ? new DirectoryEnumerationContext(mask, processName) : new DirectoryEnumerationContext(GetPath(fileInfo.FileName, false), mask, processName);
                enumerationInfo.UserContext = context.GetIntPtr();
            }

            fileFound = false;
            while (context.GetNextFileInfo(out var info))
            {
                if (FilenameHelper.IsRenteviaHeaderFilename(info.FileName))
                {
                    continue;
                }

                var name = isRoot ? info.FileName : ToVirtualName(info.FileName);

                // Two items with the same decrypted name: the first one is shown.
                if ((!context.IsFullMask && !Regex.IsMatch(name, context.RegexMask, RegexOptions.IgnoreCase)) || context.FoundNames.CaseInsensitiveContains(name))
                {
                    continue;
                }

                context.FoundNames.Add(name);
                if (!isRoot)
                {
                    PathComponentCache.GetInstance().TryAddToComponents(info.FullPath, Path.Combine(fileInfo.FileName, name));
                }

                fileFound = true;
                fileName = name;
                fileId = 0;
                isEncrypted = FilenameHelper.HasRenteviaExtension(info.FileName);
                SetMetadata(info, isRoot, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileAttributes);
                return;
            }
        }

        public void CloseDirectoryEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo)
        {
            if (enumerationInfo.UserContext == IntPtr.Zero)
            {
                return;
            }

            ((DirectoryEnumerationContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext))?.Dispose();
            enumerationInfo.UserContext = CbfsContext.GetFreedZeroIntPtr(enumerationInfo.UserContext);
        }

        public void IsDirectoryEmpty(CBFileInfo fileInfo, string directoryName, ref bool isEmpty)
        {
            var physicalPath = GetPath(directoryName, false);
            isEmpty = !Directory.GetFileSystemEntryInfos(physicalPath, false).Any(info => !FilenameHelper.IsRenteviaHeaderFilename(info.FileName));
        }

        /// <summary>The plain length of an encrypted file: what is stored less the header's overhead.</summary>
        private void SetMetadata(FileSystemEntryInfo info, bool isLocation, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long size, ref long allocationSize,
            ref uint fileAttributes)
        {
            creationTime = info.Created;
            lastAccessTime = info.LastAccessed;
            lastWriteTime = info.LastModified;
            size = info.IsDirectory ? 0 : info.FileSize;
            if (!info.IsDirectory && size > 0 && FilenameHelper.HasRenteviaExtension(info.FileName))
            {
                using (var stream = File.Open(info.FullPath, FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal))
                {
                    size = Math.Max(0, size - _encryptionService.GetOverhead(_encryptionService.CreateRawHeader(stream)));
                }
            }

            allocationSize = size;
            var attributes = info.Attributes;
            if (isLocation)
            {
                attributes = (attributes & ~(FileAttributes.Hidden | FileAttributes.System)) | FileAttributes.ReadOnly;
            }

            fileAttributes = (uint)attributes;
        }

        #endregion

        #region Changes

        public void SetFileAttributes(CBFileInfo fileInfo, CBHandleInfo handleInfo, string processName, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime, DateTime changeTime,
            FileAttributes fileAttributes)
        {
            if (CbfsContext.GetContextFromIntPtr(handleInfo.UserContext) is HandleContext handle && !handle.SecFile.IsClosed)
            {
                handle.SecFile.SetAttributesAndFileTime(fileAttributes, creationTime, lastAccessTime, lastWriteTime);
                return;
            }

            using (var item = SecItem.Get(GetPath(fileInfo.FileName), FileMode.Open, FileSystemRights.WriteAttributes, FileShare.ReadWriteDelete, FileFlags.None, FileAttributes.Normal, false))
            {
                item.SetAttributesAndFileTime(fileAttributes, creationTime, lastAccessTime, lastWriteTime);
            }
        }

        public void CanFileBeDeleted(CBFileInfo fileInfo, CBHandleInfo handleInfo, ref bool canBeDeleted)
        {
            // The root and the locations are not the drive's to delete.
            if (GetDepth(fileInfo.FileName) <= 1)
            {
                canBeDeleted = false;
                return;
            }

            var physicalPath = GetPath(fileInfo.FileName);
            var isEmpty = true;
            if (Directory.Exists(physicalPath))
            {
                IsDirectoryEmpty(fileInfo, fileInfo.FileName, ref isEmpty);
            }

            canBeDeleted = isEmpty;
        }

        public void DeleteFile(CBFileInfo fileInfo, string processName)
        {
            var physicalPath = GetPath(fileInfo.FileName);
            _volume.PrepareForDeletion(physicalPath);

            if (Directory.Exists(physicalPath))
            {
                Directory.Delete(physicalPath, true, true);
            }
            else
            {
                File.Delete(physicalPath, true);
            }

            CacheManager.GetInstance().PurgeCache(fileInfo.FileName, physicalPath);
        }

        public void RenameOrMoveFile(CBFileInfo fileInfo, string processName, string newName)
        {
            var physicalPath = GetPath(fileInfo.FileName);
            var newPhysicalDirectory = GetPath(Path.GetDirectoryName(newName), false);
            if (GetDepth(newName) <= 1 || newPhysicalDirectory == null)
            {
                _delegate.OnItemFailedToCreateInRoot(newName, processName, Directory.Exists(physicalPath));
                throw new UnauthorizedAccessException();
            }

            // An open handle that may delete moves its own stream; else the item is opened for it.
            var context = (FileContext)CbfsContext.GetContextFromIntPtr(fileInfo.UserContext);
            var handle = context?.Handles.FirstOrDefault(h => !h.SecFile.IsClosed && h.Contains(FileSystemRights.Delete));
            var item = (SecItem)handle?.SecFile ?? SecItem.Get(physicalPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWriteDelete,
                FileFlags.None, FileAttributes.Normal, false);
            string newPhysicalPath;
            try
            {
                newPhysicalPath = Path.Combine(newPhysicalDirectory, item.GetPhysicalFilename(Path.GetFileName(newName)));
                item.RenameOrMove(newPhysicalPath);
            }
            finally
            {
                if (handle == null)
                {
                    item.Dispose();
                }
            }

            if (context != null)
            {
                context.Path = newName;
            }

            CacheManager.GetInstance().PurgeCache(new List<string> { fileInfo.FileName, newName }, new List<string> { physicalPath, newPhysicalPath });
        }

        public void GetFileSecurity(CBFileInfo fileInfo, CBHandleInfo handleInfo, uint securityInformation, nint securityDescriptor, uint length, ref uint lengthNeeded)
        {
            // The drive is mounted without Windows security: items carry no descriptor of their own.
            lengthNeeded = 0;
        }

        public void SetFileSecurity(CBFileInfo fileInfo, CBHandleInfo handleInfo, uint securityInformation, nint securityDescriptor, uint length)
        {
        }

        public void EnumerateNamedStreams(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, ref string aStreamName, ref long aStreamSize, ref long aStreamAllocationSize,
            ref bool aNamedStreamFound)
        {
            // Named streams are served by the named stream filter.
            aNamedStreamFound = false;
        }

        public void CloseNamedStreamsEnumeration(CBFileInfo fileInfo, CBEnumerationInfo enumerationInfo)
        {
        }

        #endregion

        #region Volume

        public void Unmount()
        {
            List<HandleContext> handles;
            lock (_openFiles)
            {
                handles = _openFiles.SelectMany(context => context.Handles).Where(handle => !handle.SecFile.IsClosed).ToList();
                _openFiles.Clear();
            }

            foreach (var handle in handles)
            {
                handle.SecFile.CloseFile(false);
            }

            SecFileDelayedCloseHandler.Current.PerformClose();
            PathComponentCache.GetInstance().Clear();
        }

        public void Ejected()
        {
            Log.Volume.Warn("The drive's media was ejected");
        }

        public void GetVolumeLabel(ref string volumeLabel)
        {
            volumeLabel = _settings.Label;
        }

        public void SetVolumeLabel(string volumeLabel)
        {
            _settings.Label = volumeLabel;
        }

        public void GetVolumeId(ref int volumeId)
        {
            volumeId = _settings.DriveLetter.FirstOrDefault();
        }

        /// <summary>The room on the disk of the first location, in sectors.</summary>
        public void GetVolumeSize(ref long totalNumberOfSectors, ref long numberOfFreeSectors)
        {
            var location = DesktopLocationManager.Instance.ValidDesktopLocations.FirstOrDefault();
            if (location == null)
            {
                totalNumberOfSectors = numberOfFreeSectors = 0;
                return;
            }

            var drive = new System.IO.DriveInfo(System.IO.Path.GetPathRoot(location.Path));
            totalNumberOfSectors = drive.TotalSize / SectorSize;
            numberOfFreeSectors = drive.AvailableFreeSpace / SectorSize;
        }

        #endregion
    }
}
