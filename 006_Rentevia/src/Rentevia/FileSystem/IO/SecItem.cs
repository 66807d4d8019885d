/*
 * Holds what files and directories share: the split path, the header, and the core services, while
 * subclasses decide how encryption is detected and applied. Get picks SecDirectory or SecFile
 * depending on what exists at the path. GetPhysicalFilename maps a visible name to the stored
 * name, and SetKeyHolders and TestAccessAndUnlockFileKey manage the header's key holders and file
 * key. Assigning Path invalidates the encryption, filename and file caches for both the old and
 * the new path, then re-derives DirPath and _filename.
 */
using System;
using System.Linq;
using Alphaleonis.Win32;
using Alphaleonis.Win32.Filesystem;
using Rentevia.Common;
using Rentevia.Common.IO;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Encryption;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;

namespace Rentevia.FileSystem.IO
{
    public abstract class SecItem : IDisposable
    {
        protected readonly RenteviaCore Core;
        protected readonly VolumeWatcher Watcher;
        protected string DirPath;
        public IHeader Header;
        public FileMode Mode;
        /// <summary>
        /// Caches the decoded name; the Path setter does not reset it.
        /// </summary>
        protected string VirtualFilename;
        protected string _filename;
        protected string _path;
        /// <summary>
        /// Stays null until a subclass first works out whether the item is encrypted.
        /// </summary>
        protected bool? _encrypted;

        public SecItem(string path, FileMode mode, RenteviaCore core, VolumeWatcher watcher)
        {
            _path = path;
            Mode = mode;
            Core = core;
            Watcher = watcher;
            DirPath = FileSystemUtils.GetDirectoryName(path);
            _filename = FileSystemUtils.GetFileName(path);
        }

        public string Path
        {
            get { return _path; }
            // Both the old and the new path are invalidated before the swap, so no cache keeps
            // serving an entry for either location.
            set
            {
                Core.EncryptionService.InvalidateCaches(_path);
                Core.EncryptionService.InvalidateCaches(value);
                FilenameCache.Current.InvalidatePhysicalPath(_path, true);
                FilenameCache.Current.InvalidatePhysicalPath(value, true);
                FileCache.Current.Invalidate(_path);
                FileCache.Current.Invalidate(value);
                _path = value;
                DirPath = FileSystemUtils.GetDirectoryName(_path);
                _filename = FileSystemUtils.GetFileName(_path);
            }
        }

        public string Filename
        {
            get { return _filename; }
        }

        /// <summary>
        /// This is recomputed from the current name on each call, so it follows renames.
        /// </summary>
        public bool HasEncryptedFilename
        {
            get { return FileSystemUtils.IsEncryptedFilename(Filename, Core.EncryptionService); }
        }

        public abstract bool IsEncrypted { get; }

        public abstract bool IsExcludeFromSyncPrefixAllowed { get; }

        public static SecItem GetWrite(string path, RenteviaCore core, VolumeWatcher watcher = null)
        {
            return Get(path, FileMode.Open, FileSystemRights.Write | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, core, watcher);
        }

        public static SecItem GetRead(string path, RenteviaCore core, VolumeWatcher watcher = null)
        {
            return Get(path, FileMode.Open, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.ReadWrite | FileShare.Delete, FileOptions.Normal, core, watcher);
        }

        /// <summary>
        /// A directory is checked through FileCache and a file directly on disk. A directory is
        /// always opened in Open mode without createEncrypted, whatever mode was passed, and
        /// options are ignored. When neither exists, FileNotFoundException is thrown.
        /// </summary>
        public static SecItem Get(string path, FileMode mode, FileSystemRights rights, FileShare share, FileOptions options, RenteviaCore core, VolumeWatcher watcher = null)
        {
            if (FileCache.Current.DirectoryExists(path))
            {
                return new SecDirectory(path, FileMode.Open, rights, share, false, core, false, watcher);
            }

            if (File.Exists(path))
            {
                return new SecFile(path, mode, rights, share, options, null, core, watcher);
            }

            throw new System.IO.FileNotFoundException();
        }

        public abstract void Dispose();

        public abstract string GetVirtualFilename();

        /// <summary>
        /// A plain item keeps its name. An encrypted item's name is encoded when it is already
        /// encrypted or forceEncryption is set. Otherwise, the "~$$" prefix is added only when the
        /// subclass allows it and FilenameCipher asks for it; SecDirectory never allows it.
        /// </summary>
        public virtual string GetPhysicalFilename(string filename, bool forceEncryption = false)
        {
            if (!IsEncrypted)
            {
                return filename;
            }

            var result = filename;
            if (HasEncryptedFilename || forceEncryption)
            {
                result = Core.EncryptionService.EncodeName(filename, IsExcludeFromSyncPrefixAllowed, Header, Core.CurrentUser, Core.CurrentUser.KeyHolders, Core.UserManagementService, Core.KeyServer);
            }
            else if (IsExcludeFromSyncPrefixAllowed && FilenameCipher.Current.ShouldAddExcludeFromSyncPrefix(filename))
            {
                result = "~$$" + filename;
            }

            return result;
        }

        public abstract void Crypt(string newPath, bool forceEncrypt, bool forceDecrypt, bool delayDelete = false, bool recursive = true, SecFile newFile = null);
        public abstract void RenameOrMove(string newPath);

        /// <summary>
        /// Returns one id per encrypted file key in the header, in header order.
        /// </summary>
        public System.Collections.Generic.List<string> GetKeyHolderIds()
        {
            var result = Header.EncryptedFileKeys.Select(encryptedAesKey => encryptedAesKey.KeyHolderId).ToList();
            return result;
        }

        /// <summary>
        /// The encoded name depends on the header, so the stored filename is refreshed right after
        /// the key holders change.
        /// </summary>
        public virtual void SetKeyHolders(System.Collections.Generic.List<IKeyHolder> keyHolders)
        {
            Header.SetKeyHolders(keyHolders);
            Header.SetFilename(HasEncryptedFilename, GetPhysicalFilename(GetVirtualFilename()), null);
        }

        public abstract void ChangeFilenameEncryption(bool encrypted);

        /// <summary>
        /// The new physical name is computed under the updated header. The finally block
        /// invalidates the caches for the old path even when the rename fails.
        /// </summary>
        protected void RenameAfterFilenameKeyHolderChange()
        {
            var path = Path;
            try
            {
                var virtualFilename = GetVirtualFilename();
                var physicalFilename = GetPhysicalFilename(virtualFilename);
                var filePath = IOUtils.Combine(FileSystemUtils.GetDirectoryName(Path), physicalFilename);
                NotifyVolumeWatcher(path);
                NotifyVolumeWatcher(filePath);
                RenameOrMove(filePath);
            }
            finally
            {
                Core.EncryptionService.InvalidateCaches(path);
                FilenameCache.Current.InvalidatePhysicalPath(path, this is SecDirectory);
                FileCache.Current.Invalidate(path);
            }
        }

        /// <summary>
        /// Only ReadData or WriteData rights require the key; any other rights return without
        /// checking.
        /// </summary>
        protected void TestAccessAndUnlockFileKey(FileSystemRights rights)
        {
            var read = IOUtils.ContainsRights(rights, FileSystemRights.ReadData) || IOUtils.ContainsRights(rights, FileSystemRights.WriteData);
            if (!read)
            {
                return;
            }

            // When none of the user's key holders can open the header, the available and required
            // ids are logged and UnauthorizedAccessException is thrown. SecDirectory's constructor
            // catches it to try alternative headers.
            if (!Header.HasAccess(Core.CurrentUser.KeyHolders))
            {
                if (Log.Enabled)
                {
                    Log.FileSystem.Warn("Could not decrypt file key!");
                    Log.FileSystem.Warn("Available key holders:");
                    foreach (var keyHolder in Core.CurrentUser.KeyHolders)
                    {
                        Log.FileSystem.Warn(keyHolder.Id);
                    }

                    Log.FileSystem.Warn("Required key holders:");
                    foreach (var encpk in Header.EncryptedFileKeys)
                    {
                        Log.FileSystem.Warn(encpk.KeyHolderId);
                    }
                }

                throw new UnauthorizedAccessException();
            }

            // The key is unlocked only once per header. A crypto failure is logged and reported as
            // UnauthorizedAccessException, so callers handle one exception type.
            if (Header.FileKey == null)
            {
                try
                {
                    Header.Unlock(Core.CurrentUser.KeyHolders);
                }
                catch (SecCryptoException ex)
                {
                    Log.FileSystem.Error("File key Unlock failed! Reason: {0}", ex.Message);
                    Log.FileSystem.Error(ex);
                    throw new UnauthorizedAccessException();
                }
            }
        }

        protected void SetFileAttributes(System.IO.FileStream stream, DateTime creationTime, DateTime lastAccessTime,
            DateTime lastWriteTime, uint attributes)
        {
            NotifyVolumeWatcher(Path);

            // Zero attributes leave the attributes unchanged, and a time of DateTime.MinValue is
            // passed to SetFileTime as 0.
            if (attributes != 0)
            {
                File.SetAttributes(Path, (FileAttributes) attributes);
            }

            var fh = stream.SafeFileHandle;
            var creationTimeWin32 = creationTime != DateTime.MinValue ? creationTime.ToFileTime() : 0;
            var lastAccessTimeWin32 = lastAccessTime != DateTime.MinValue ? lastAccessTime.ToFileTime() : 0;
            var lastWriteTimeWin32 = lastWriteTime != DateTime.MinValue ? lastWriteTime.ToFileTime() : 0;

            // A failed SetFileTime is turned into an exception from the last Win32 error.
            if (!NativeMethods.SetFileTime(fh, ref creationTimeWin32, ref lastAccessTimeWin32, ref lastWriteTimeWin32))
            {
                NativeError.ThrowException();
            }
        }

        public abstract void SetFileAttributes(DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime,
            uint attributes);

        /// <summary>
        /// Without a watcher this does nothing; with one, the path is recorded as an expected event
        /// before the change happens.
        /// </summary>
        protected void NotifyVolumeWatcher(string path)
        {
            if (Watcher != null)
            {
                Watcher.AddExpectedEvent(path);
            }
        }
    }
}
