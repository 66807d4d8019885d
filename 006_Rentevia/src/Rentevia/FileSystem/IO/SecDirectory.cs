/*
 * Wraps a directory on disk that is either plain or encrypted; it counts as encrypted when a
 * FolderKey.bch header file sits inside it. The constructor either creates the directory, or opens
 * an existing one and loads and unlocks its header. When it creates an encrypted directory, it
 * builds a header from the parent's header and may encode the directory name. When the main header
 * cannot be unlocked, the constructor tries the other .bch files in the directory. Crypt rebuilds
 * the directory at a new path with or without encryption, and passes each child to SecItem.Get so
 * the child can crypt itself. RenameOrMove either crypts into an encrypted parent or moves the
 * directory, then rewrites the filename stored in the header when the physical name changed. Every
 * change on disk is announced to the volume watcher first, and assigning Path invalidates the
 * caches for both the old and the new location.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Alphaleonis.Win32;
using Alphaleonis.Win32.Filesystem;
using Rentevia.Common;
using Rentevia.Common.IO;
using Rentevia.Core;
using Rentevia.Core.Exceptions;
using Rentevia.Core.UserManagement;
using Fenvivia.Common.Logging;
using DirectoryInfo = Alphaleonis.Win32.Filesystem.DirectoryInfo;
using File = Alphaleonis.Win32.Filesystem.File;
using FileStream = System.IO.FileStream;

namespace Rentevia.FileSystem.IO
{
    /// <summary>
    /// The encryption state comes from whether FolderKey.bch exists inside the directory, and the
    /// answer is cached in _encrypted after the first lookup.
    /// </summary>
    public sealed class SecDirectory : SecItem
    {
        /// <summary>
        /// Passes dirExists as false and no watcher, so a create mode creates the directory on disk
        /// and nothing is announced.
        /// </summary>
        public SecDirectory(string path, FileMode mode, FileSystemRights rights, FileShare shareMode,
            bool createEncrypted, RenteviaCore core)
            : this(path, mode, rights, shareMode, createEncrypted, core, false, null)
        {
        }

        /// <summary>
        /// dirExists matters only for create modes: when it is true, the header is written into a
        /// directory that already exists, and a failure does not delete that directory.
        /// </summary>
        public SecDirectory(string path, FileMode mode, FileSystemRights rights, FileShare shareMode,
            bool createEncrypted, RenteviaCore core, bool dirExists, VolumeWatcher watcher)
            : base(path, mode, core, watcher)
        {
            // FileMode.Create and CreateNew build a new directory; every other mode opens an
            // existing one and, if it is encrypted, loads its header.
            if (Mode == FileMode.Create || Mode == FileMode.CreateNew)
            {
                if (createEncrypted)
                {
                    var createWithEncryptedFilename = Core.RenteviaSettings.UserSettings.FilenameEncryptionEnabled;
                    // The parent is opened in Open mode only so its header can be read; dirExists
                    // is passed as true although the Open branch does not use it.
                    using (var parentDir = new SecDirectory(FileSystemUtils.GetDirectoryName(path), FileMode.Open,
                        FileSystemRights.ListDirectory, FileShare.ReadWrite | FileShare.Delete, createEncrypted,
                        core, true, Watcher))
                    {
                        // Under an encrypted parent, the new directory takes its
                        // filename-encryption setting from the parent's name and its header from
                        // the parent's header. Otherwise it starts from the user setting and gets
                        // a fresh header for the current user.
                        if (parentDir.IsEncrypted)
                        {
                            createWithEncryptedFilename = parentDir.HasEncryptedFilename;
                            Header = Core.EncryptionService.CreateHeader(parentDir.Header, true,
                                Core.CurrentUser.KeyHolders, Core.CurrentUser, Core.UserManagementService,
                                Core.KeyServer);
                        }
                        else
                        {
                            Header = Core.EncryptionService.CreateHeader(Core.CurrentUser);
                        }
                    }

                    // Policy overrides the setting. Because the required check runs second, a user
                    // marked both forbidden and required ends up with encrypted names.
                    if (Core.CurrentUser.FilenameEncryptionForbidden)
                    {
                        createWithEncryptedFilename = false;
                    }

                    if (Core.CurrentUser.FilenameEncryptionRequired)
                    {
                        createWithEncryptedFilename = true;
                    }

                    // A name that already looks encrypted is left alone so it is not encoded
                    // twice. The _path field is rebuilt directly rather than through the Path
                    // setter, so no caches are invalidated here.
                    if (createWithEncryptedFilename && !FileSystemUtils.IsEncryptedFilename(_filename, Core.EncryptionService))
                    {
                        _filename = Core.EncryptionService.EncodeName(_filename, false, Header, Core.CurrentUser,
                            Core.CurrentUser.KeyHolders, Core.UserManagementService, Core.KeyServer);
                        _path = IOUtils.Combine(DirPath, _filename);
                    }

                    // The header records the final physical name and whether that name is
                    // encrypted.
                    Header.SetFilename(createWithEncryptedFilename, Filename, null);

                    // The watcher is told about each path before the change on disk happens.
                    if (!dirExists)
                    {
                        NotifyVolumeWatcher(Path);
                        Directory.CreateDirectory(Path);
                    }

                    FileStream stream = null;
                    try
                    {
                        NotifyVolumeWatcher(HeaderPath);
                        stream = GetFileStream(HeaderPath, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize);

                        // GetFileStream opens with OpenOrCreate, so the length is set to the
                        // header size first; this cuts off any longer content left from an older
                        // header.
                        stream.SetLength(Header.GetLength());
                        Header.Write(stream);
                        stream.Flush();
                        stream.Close();
                        // The raw header is cached under the directory path so later readers can
                        // skip the disk.
                        Core.EncryptionService.AddRawHeaderToCache(Path, Header.RawPart);
                    }
                    catch (Exception)
                    {
                        // Rollback happens only when this constructor created the directory. The
                        // stream is closed first so its open handle does not block the recursive
                        // delete, and the original exception is rethrown.
                        if (!dirExists)
                        {
                            if (stream != null && stream.CanRead)
                            {
                                stream.Close();
                            }
                            Directory.Delete(Path, true);
                        }
                        throw;
                    }
                }
                else
                {
                    // A plain directory needs no header; it is only created.
                    NotifyVolumeWatcher(Path);
                    Directory.CreateDirectory(Path);
                    return;
                }
            }
            else
            {
                // The handle is opened with backup semantics, which Windows requires for directory
                // handles, and closed at once. It serves only to open the directory with the
                // requested rights and share mode, so an access failure surfaces here.
                using (var stream = File.CreateInternal(path, mode, rights, shareMode, FileOptions.BackupSemantics, null))
                {
                    stream.Close();
                }

                if (IsEncrypted)
                {
                    using (var stream = GetFileStream(HeaderPath, FileSystemRights.Read | FileSystemRights.Synchronize))
                    {
                        // The header is read from FolderKey.bch; it is unlocked only after that,
                        // by TestAccessAndUnlockFileKey.
                        Header = Core.EncryptionService.GetHeader(Core.CurrentUser.KeyHolders, HeaderPath, stream, stream.Length);
                    }

                    // TestAccessAndUnlockFileKey throws UnauthorizedAccessException when the
                    // current user's key holders cannot open the header, which starts the fallback
                    // below.
                    try
                    {
                        TestAccessAndUnlockFileKey(rights);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        var unlocked = false;
                        // Every other file ending in .bch is tried as an alternative folder key.
                        // FolderKey.bch is excluded because it has just failed.
                        var alternativeFolderKeys = FileCache.Current.GetFileSystemEntryInfos(Path).Where(it => it.IsFile && it.FileName != "FolderKey.bch" && System.IO.Path.GetExtension(it.FileName) == ".bch").ToList();

                        foreach (var alternativeHeaderPath in alternativeFolderKeys)
                        {
                            Log.FileSystem.Verbose("Trying alternate FolderKey: " + alternativeHeaderPath.FileName);
                            using (var alternativeStream = GetFileStream(alternativeHeaderPath.FullPath, FileSystemRights.Read | FileSystemRights.Synchronize))
                            {
                                // Each attempt replaces Header, so the first alternative that
                                // unlocks becomes the header in use. An exception while reading an
                                // alternative is not caught and ends the search.
                                Header = Core.EncryptionService.GetHeader(Core.CurrentUser.KeyHolders, alternativeHeaderPath.FullPath, alternativeStream, alternativeStream.Length);
                            }

                            try
                            {
                                TestAccessAndUnlockFileKey(rights);
                                unlocked = true;
                                break;
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // If nothing unlocks, the original access exception is rethrown. Header
                        // then holds the last alternative read, or still the main header if there
                        // were no alternatives.
                        if (!unlocked)
                        {
                            throw;
                        }
                    }
                }
            }
        }

        private string HeaderPath
        {
            get { return IOUtils.Combine(Path, "FolderKey.bch"); }
        }

        /// <summary>
        /// The value is computed once per instance; the Path setter does not reset _encrypted.
        /// </summary>
        public override bool IsEncrypted
        {
            get
            {
                if (!_encrypted.HasValue)
                {
                    var filePath = IOUtils.Combine(Path, "FolderKey.bch");
                    _encrypted = (FileCache.Current.FileExists(filePath));
                }

                return _encrypted.Value;
            }
        }

        /// <summary>
        /// Directory names never get the exclude-from-sync prefix, and EncodeName is called with
        /// false for them.
        /// </summary>
        public override bool IsExcludeFromSyncPrefixAllowed { get { return false; } }

        /// <summary>
        /// OpenOrCreate creates the header file if it is missing. A COMException is mapped to
        /// FolderKeyNotOfflineException.
        /// </summary>
        private FileStream GetFileStream(string headerPath, FileSystemRights rights)
        {
            try
            {
                return File.Open(headerPath, FileMode.OpenOrCreate, rights, FileShare.ReadWrite, FileOptions.None);
            }
            catch (COMException)
            {
                throw new FolderKeyNotOfflineException();
            }
        }

        /// <summary>
        /// A plain directory's name is its physical name. An encrypted directory decodes its name
        /// once and caches the result in VirtualFilename; if decoding fails, the failure is logged
        /// and the encoded name is returned.
        /// </summary>
        public override string GetVirtualFilename()
        {
            if (!IsEncrypted)
            {
                return _filename;
            }

            if (VirtualFilename == null)
            {
                VirtualFilename = _filename;
                if (Core.EncryptionService.IsEncryptedString(VirtualFilename))
                {
                    try
                    {
                        VirtualFilename = Core.EncryptionService.DecodeName(VirtualFilename, Core.CurrentUser.KeyHolders);
                    }
                    catch (Exception ex)
                    {
                        Log.FileSystem.Warn(ex);
                    }
                }
            }

            return VirtualFilename;
        }

        /// <summary>
        /// Nothing changes when the header reports that no key-holder update is needed. An
        /// encrypted name depends on the header's keys, so the directory is renamed before the
        /// header is written, and the header is then written at the directory's new location.
        /// </summary>
        public override void SetKeyHolders(System.Collections.Generic.List<IKeyHolder> keyHolders)
        {
            if (!Header.SetKeyHoldersRequired(keyHolders))
            {
                return;
            }

            base.SetKeyHolders(keyHolders);
            if (HasEncryptedFilename)
            {
                RenameAfterFilenameKeyHolderChange();
            }

            NotifyVolumeWatcher(HeaderPath);
            var stream = GetFileStream(HeaderPath, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize);
            Header.Write(stream);
            stream.Flush();
            stream.Close();
        }

        /// <summary>
        /// The directory is opened with backup semantics and WriteAttributes so the base method can
        /// set attributes and times through the handle.
        /// </summary>
        public override void SetFileAttributes(DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime, uint attributes)
        {
            using (var stream = File.Open(Path, FileMode.Open, FileSystemRights.WriteAttributes, FileShare.ReadWrite | FileShare.Delete, FileOptions.BackupSemantics))
            {
                SetFileAttributes(stream, creationTime, lastAccessTime, lastWriteTime, attributes);
            }
        }

        /// <summary>
        /// To decrypt the name, the directory is renamed to its plain virtual name. To encrypt it,
        /// GetPhysicalFilename is forced to encode. RenameOrMove then rewrites the header because
        /// the name changes.
        /// </summary>
        public override void ChangeFilenameEncryption(bool encrypted)
        {
            if (encrypted == HasEncryptedFilename)
            {
                return;
            }

            var virtualFilename = GetVirtualFilename();
            if (encrypted)
            {
                virtualFilename = GetPhysicalFilename(virtualFilename, true);
            }

            var filePath = IOUtils.Combine(DirPath, virtualFilename);
            RenameOrMove(filePath);
        }

        public override void Crypt(string newPath, bool forceEncrypt, bool forceDecrypt, bool delayDelete = false, bool recursive = true, SecFile newFile = null)
        {
            try
            {
                // The directory is encrypted when it is plain and either forced, or moved under an
                // encrypted parent without forceDecrypt; for example, a plain directory moved into
                // an encrypted parent with no flags gets encrypted. It is decrypted only when it
                // is encrypted and forceDecrypt is set.
                var encryptDir = !IsEncrypted && (forceEncrypt || FileOperations.IsEncryptedParent(newPath) && !forceDecrypt);
                var decryptDir = IsEncrypted ? forceDecrypt : false;
                // The old directory's times and attributes are captured before anything changes so
                // they can be restored on the copy.
                var fileInfo = FileCache.Current.GetFileSystemEntryInfo(Path);

                if (encryptDir || decryptDir)
                {
                    // The new directory's encryption follows encryptDir, so for a decrypt it is
                    // created plain. Its constructor may encode its name, and newDir.Path reflects
                    // that.
                    using (var newDir = new SecDirectory(newPath, FileMode.Create, FileSystemRights.ListDirectory, FileShare.ReadWrite | FileShare.Delete, encryptDir, Core, false, Watcher))
                    {
                        if (recursive)
                        {
                            var fileSystemEntries = FileCache.Current.GetFileSystemEntryInfos(Path);
                            foreach (var fileSystemEntry in fileSystemEntries)
                            {
                                // The old header is skipped because the new directory has written
                                // its own.
                                if (fileSystemEntry.FileName == "FolderKey.bch")
                                {
                                    continue;
                                }

                                try
                                {
                                    // SecItem.Get returns a SecFile or SecDirectory, and each
                                    // child crypts itself into the new directory. A child that
                                    // cannot be opened is copied byte for byte, unchanged.
                                    using (var fsObject = SecItem.Get(fileSystemEntry.FullPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, Core, Watcher))
                                    {
                                        fsObject.Crypt(IOUtils.Combine(newDir.Path, fsObject.Filename), forceEncrypt, forceDecrypt, delayDelete, recursive);
                                    }
                                }
                                catch (UnauthorizedAccessException)
                                {
                                    File.Copy(fileSystemEntry.FullPath, IOUtils.Combine(newDir.Path, fileSystemEntry.FileName), CopyOptions.None, true);
                                }
                            }

                            // Times are restored only after all children are written, because
                            // adding children changes a directory's timestamps.
                            newDir.SetFileAttributes(fileInfo.Created, fileInfo.LastAccessed, fileInfo.LastModified, (uint)fileInfo.Attributes);
                        }

                        // With delayDelete the caller removes the old directory, as RenameOrMove
                        // does. Otherwise pending delayed closes on the path are run first so open
                        // handles do not block the delete.
                        if (!delayDelete)
                        {
                            NotifyVolumeWatcher(Path);
                            SecFileDelayedCloseHandler.Current.PerformClose(Path, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);
                            var directoryInfo = new DirectoryInfo(Path);
                            directoryInfo.Delete(true);
                        }

                        // Assigning Path invalidates the caches for both locations and repoints
                        // this object at the new directory.
                        Path = newDir.Path;
                    }
                }
                else if (forceEncrypt || forceDecrypt)
                {
                    NotifyVolumeWatcher(newPath);
                    Directory.CreateDirectory(newPath);

                    if (recursive)
                    {
                        var fileSystemEntries = FileCache.Current.GetFileSystemEntryInfos(Path);
                        foreach (var fileSystemEntry in fileSystemEntries)
                        {
                            if (fileSystemEntry.FileName == "FolderKey.bch")
                            {
                                File.Move(fileSystemEntry.FullPath, IOUtils.Combine(newPath, fileSystemEntry.FileName));
                            }
                            else
                            {
                                try
                                {
                                    using (var fsObject = SecItem.Get(fileSystemEntry.FullPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, Core, Watcher))
                                    {
                                        fsObject.Crypt(IOUtils.Combine(newPath, fsObject.Filename), forceEncrypt, forceDecrypt, delayDelete);
                                    }
                                }
                                catch (UnauthorizedAccessException)
                                {
                                    File.Copy(fileSystemEntry.FullPath, IOUtils.Combine(newPath, fileSystemEntry.FileName), CopyOptions.None, true);
                                }
                            }
                        }

                        NotifyVolumeWatcher(newPath);
                        // The old attributes are applied first, then all three times are set
                        // through a backup-semantics handle.
                        File.SetAttributes(newPath, fileInfo.Attributes);

                        var file = File.Open(newPath, FileMode.Open, FileSystemRights.WriteAttributes, FileShare.ReadWrite | FileShare.Delete, FileOptions.BackupSemantics);
                        try
                        {
                            var fh = file.SafeFileHandle;
                            var creationTimeWin32 = fileInfo.Created.ToFileTime();
                            var lastAccessTimeWin32 = fileInfo.LastAccessed.ToFileTime();
                            var lastWriteTimeWin32 = fileInfo.LastModified.ToFileTime();

                            if (!NativeMethods.SetFileTime(fh, ref creationTimeWin32, ref lastAccessTimeWin32, ref lastWriteTimeWin32))
                            {
                                NativeError.ThrowException();
                            }
                        }
                        finally
                        {
                            if (file != null)
                            {
                                file.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Both paths are announced, and pending delayed closes on the source run before anything
        /// moves.
        /// </summary>
        public override void RenameOrMove(string newPath)
        {
            NotifyVolumeWatcher(Path);
            NotifyVolumeWatcher(newPath);
            SecFileDelayedCloseHandler.Current.PerformClose(Path, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);
            // A plain directory moving under an encrypted parent is rebuilt encrypted. Crypt may
            // encode the name, so newPath is taken from the updated Path afterwards.
            if (!IsEncrypted && FileOperations.IsEncryptedParent(newPath))
            {
                var oldPath = Path;
                Crypt(newPath, true, false, true);
                var directoryInfo = new DirectoryInfo(oldPath);
                directoryInfo.Delete(true);
                newPath = Path;
            }
            else
            {
                // An existing destination is removed unless it is the same path with different
                // letter case, so a case-only rename keeps the directory.
                if (IOUtils.IsExist(newPath) && !Path.ToLower().Equals(newPath.ToLower()))
                {
                    Directory.Delete(newPath, true);
                }

                // Across drives the directory is copied and then the source is deleted; if the
                // copy fails, the partial destination is removed and the exception is rethrown.
                if (IOUtils.IsSameDrive(Path, newPath))
                {
                    Directory.Move(Path, newPath);
                }
                else
                {
                    Directory.Move(Path, Path);
                    try
                    {
                        new Microsoft.VisualBasic.Devices.Computer().FileSystem.CopyDirectory(Path, newPath);
                    }
                    catch (Exception)
                    {
                        if (IOUtils.DirectoryExists(newPath))
                        {
                            Directory.Delete(newPath, true);
                        }

                        throw;
                    }

                    Directory.Delete(Path, true);
                }
            }
            // The old name is captured before the Path setter updates _filename. An encrypted
            // header stores the physical name, so it is rewritten whenever the name changed.
            var oldFilename = _filename;
            Path = newPath;
            if (IsEncrypted && oldFilename != _filename)
            {
                Header.SetFilename(HasEncryptedFilename, _filename, null);
                var stream = GetFileStream(HeaderPath, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize);
                Header.Write(stream);
                stream.Flush();
                stream.Close();
            }
        }

        /// <summary>
        /// The object holds no open handles; every stream is closed inside the method that opened
        /// it.
        /// </summary>
        public override void Dispose()
        {
        }
    }
}
