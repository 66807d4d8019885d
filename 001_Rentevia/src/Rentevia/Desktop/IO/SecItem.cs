/*
 * Base for secured files and directories. It keeps an item's path split into directory and
 * physical name, its open mode, and the header that carries the file key and its key holders.
 * Derived types supply the encryption state, the virtual filename, and the crypt, rename and
 * attribute operations. The shared code maps a virtual name to its physical, possibly encoded,
 * name. It refreshes the header when key holders change, renames the item when its name encryption
 * flips, and checks access before unlocking the file key. Get turns a path into a directory or a
 * file object, depending on what exists on disk.
 */
using Rentevia.Core;
using Rentevia.Core.IO;
using Rentevia.UI.WPF;
using Fenvivia.Common;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Rentevia.Desktop.IO
{
    public abstract class SecItem : IDisposable
    {
        /// <summary>
        /// Both services are read from the application's service holder when each instance is
        /// constructed.
        /// </summary>
        protected readonly Core.UserManagement.IUserManagementService UserManagementService = BCApp.ServicesHolder.UserManagementService;
        protected readonly Core.IEncryptionService EncryptionService = BCApp.ServicesHolder.EncryptionService;

        /// <summary>
        /// `_fullPath`, DirPath and `_filename` are kept in step by the constructor and the
        /// FullPath setter.
        /// </summary>
        protected string _fullPath;
        protected string DirPath;
        public Core.IHeader Header;

        public FileMode Mode;
        protected bool? _encrypted;
        protected string VirtualFilename;
        protected string _filename;

        public abstract bool IsEncrypted { get; }

        public SecItem(string path, FileMode mode)
        {
            _fullPath = path;
            Mode = mode;
            DirPath = Path.GetDirectoryName(path);
            _filename = Path.GetFileName(path);
        }

        public string FullPath
        {
            get { return _fullPath; }
            // Recomputes DirPath and `_filename` so they never describe the old location after a
            // move.
            set
            {
                _fullPath = value;
                DirPath = Path.GetDirectoryName(_fullPath);
                _filename = Path.GetFileName(_fullPath);
            }
        }

        public string Filename
        {
            get { return _filename; }
        }

        /// <summary>
        /// Decided from the physical name currently on disk, not from the header.
        /// </summary>
        public bool HasEncryptedFilename
        {
            get { return EncryptionService.IsEncryptedFilename(Filename); }
        }

        /// <summary>
        /// Unencrypted items return the name unchanged. Otherwise filenameEncrypted decides: true
        /// encodes, false keeps plain text, and null follows the current physical name (encoded if
        /// HasEncryptedFilename). Encoding uses the current user and Header, so the header must
        /// already hold the intended key holders.
        /// </summary>
        public virtual string GetPhysicalFilename(string filename, bool? filenameEncrypted = null)
        {
            if (!IsEncrypted)
            {
                return filename;
            }

            var encodedName = filename;

            var encryptFilename = filenameEncrypted.HasValue && filenameEncrypted.Value;
            var noFilenameProvided = !filenameEncrypted.HasValue && HasEncryptedFilename;

            if (encryptFilename || noFilenameProvided)
            {
                encodedName = EncryptionService.EncodeName(filename, UserManagementService.CurrentUser, Header);
            }

            return encodedName;
        }

        /// <summary>
        /// Key holders are set before the filename is regenerated, because the encoded physical
        /// name depends on the header's new holders.
        /// </summary>
        public virtual void SetKeyHolders(List<Core.IKeyHolder> keyHolders)
        {
            Header.SetKeyHolders(keyHolders, UserManagementService.CurrentUser);
            Header.SetFilename(HasEncryptedFilename, GetPhysicalFilename(GetVirtualFilename()));
        }

        /// <summary>
        /// The encoded name is derived from the header, so a key-holder change can alter it. The
        /// item is renamed within its own directory to the recomputed name.
        /// </summary>
        protected void RenameAfterFilenameKeyHolderChange()
        {
            var virtualName = GetVirtualFilename();
            var physicalName = GetPhysicalFilename(virtualName);
            var destPath = Path.Combine(Path.GetDirectoryName(FullPath), physicalName);

            RenameOrMove(destPath);
        }

        /// <summary>
        /// Throws AccessDeniedException when the current user holds no key for the file. Unlocking
        /// happens only while FileKey is null, so repeated calls reuse an already unlocked key.
        /// </summary>
        protected void TestAccessAndUnlockFileKey()
        {
            // test access
            if (!Header.HasAccess(UserManagementService.CurrentUser))
            {
                // The fingerprint lists are built only when logging is on, to avoid the LINQ work
                // otherwise.
                if (Log.Enabled)
                {
                    Log.FileSystem.Warn("User has no access to file key!",
                                                                  new
                                                                  {
                                                                      path = FullPath,
                                                                      keyHolders = UserManagementService.CurrentUser.KeyHolders.Select(c => c.FingerPrint).ToArray(),
                                                                      encryptedFileKeys = Header.EncryptedFileKeys.Select(c => c.FingerPrint).ToArray(),
                                                                  });
                }

                throw new AccessDeniedException();
            }

            // only unlock if required
            if (Header.FileKey == null)
            {
                // unlock file
                try
                {
                    Header.Unlock(UserManagementService.CurrentUser);
                }
                catch (SecCryptoException ex)
                {
                    Log.FileSystem.Error("Unlocking file key failed", ex);
                    // Crypto failures are logged, then surfaced as the same AccessDeniedException
                    // as a missing key.
                    throw new AccessDeniedException();
                }
            }
        }

        /// <summary>
        /// Does nothing for unencrypted items, or when the name is already in the requested state.
        /// Otherwise it renames in place to the encoded or plain form of the virtual name.
        /// </summary>
        public void ChangeFilenameEncryption(bool encrypted)
        {
            if (!IsEncrypted || encrypted == HasEncryptedFilename)
            {
                return;
            }

            var virtualName = GetVirtualFilename();
            var physicalName = GetPhysicalFilename(virtualName, encrypted);
            var destPath = Path.Combine(DirPath, physicalName);

            RenameOrMove(destPath);
        }

        public abstract void Dispose();

        public abstract string GetVirtualFilename();

        public abstract void Crypt(string newPath,
                                   bool forceEncrypt,
                                   bool forceDecrypt,
                                   bool delayDelete = false,
                                   bool recursive = true,
                                   SecFile newFile = null,
                                   IProgress<ByteProgress> progress = null,
                                   CancellationToken cancellationToken = default(CancellationToken));
        public abstract void RenameOrMove(string newPath);
        public abstract void SetAttributesAndFileTime(Fenvivia.Common.IO.FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime);

        /// <summary>
        /// GetWrite and GetRead open existing items with full sharing, no flags and Normal
        /// attributes, differing only in the rights requested.
        /// </summary>
        public static SecItem GetWrite(string path)
        {
            return Get(path, FileMode.Open, FileSystemRights.Write, FileShare.ReadWriteDelete, FileFlags.None, Fenvivia.Common.IO.FileAttributes.Normal);
        }

        public static SecItem GetRead(string path)
        {
            return Get(path, FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete, FileFlags.None, Fenvivia.Common.IO.FileAttributes.Normal);
        }

        public static SecItem Get(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, Fenvivia.Common.IO.FileAttributes attributes)
        {
            // Defaults to verifying access.
            return SecItem.Get(path, mode, rights, share, flags, attributes, true);
        }

        /// <summary>
        /// Directories are checked first and always opened with FileMode.Open, whatever mode is
        /// passed. Files are bound to the desktop location resolved for their path. A path that
        /// exists as neither throws FileNotFoundException, even when mode asks for creation.
        /// </summary>
        public static SecItem Get(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, Fenvivia.Common.IO.FileAttributes attributes, bool verifyAccess)
        {
            if (Fenvivia.Common.IO.Directory.Exists(path))
            {
                return new SecDirectory(path, FileMode.Open, rights, share, attributes, false, false, verifyAccess);
            }
            else if (Fenvivia.Common.IO.File.Exists(path))
            {
                var desktopLocation = Locations.DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
                return new SecFile(path, desktopLocation, mode, rights, share, flags, attributes, null, verifyAccess);
            }
            else
            {
                throw new FileNotFoundException();
            }
        }
    }
}
