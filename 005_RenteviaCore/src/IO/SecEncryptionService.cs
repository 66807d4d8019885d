/*
 * Wraps SecFile, SecDirectory and SecItem to encrypt or decrypt files, create directories, toggle
 * filename encryption and set key holders, each time by physical path. A file conversion opens the
 * destination first and then the source, and calls SecFile.Crypt. It returns the open destination,
 * or on failure deletes it. The directory, filename and permission operations open a short-lived
 * item, apply one change and return the item's resulting FullPath, which can differ from the input
 * when names are encrypted.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.Encryption;
using Fenvivia.Common.IO;

namespace Rentevia.Core.IO
{
    public class SecEncryptionService
    {
        /// <summary>
        /// Provides the encryption service and current user used by CryptFilename.
        /// </summary>
        private RenteviaCore _core;

        public SecEncryptionService(RenteviaCore core)
        {
            _core = core;
        }

        #region File

        /// <summary>
        /// Simple wrapper around SecFile Encrypt/Decrypt
        /// </summary>
        public SecFile EncryptFile(string physicalSourcePath, string physicalDestinationPath, bool delayDelete, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            var result = CryptFile(physicalSourcePath, physicalDestinationPath, true, delayDelete, progress, cancellationToken);
            return result;
        }

        /// <summary>
        /// Simple wrapper around SecFile Encrypt/Decrypt
        /// </summary>
        public SecFile DecryptFile(string physicalSourcePath, string physicalDestinationPath, bool delayDelete, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            var result = CryptFile(physicalSourcePath, physicalDestinationPath, false, delayDelete, progress, cancellationToken);
            return result;
        }

        /// <summary>
        /// Pending delayed closes run first. The destination is created before the source is
        /// opened, and the open destination is returned to the caller, who then owns it. The source
        /// is closed in every case.
        /// </summary>
        private SecFile CryptFile(string physicalSourcePath, string physicalDestinationPath, bool encrypt, bool delayDelete, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            SecFileDelayedCloseHandler.Current.PerformClose(null, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.None);

            SecFile source = null;
            SecFile destination = null;

            try
            {
                destination = OpenFile(physicalDestinationPath, FileMode.Create, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWriteDelete);
                source = OpenFile(physicalSourcePath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWriteDelete);

                // encrypt true maps to forceEncrypt, false to forceDecrypt; recursive is false and
                // the pre-opened destination is passed in.
                source.Crypt(physicalDestinationPath, encrypt, !encrypt, delayDelete, false, destination, progress, cancellationToken);

                return destination;
            }
            catch (Exception)
            {
                if (destination != null)
                {
                    // On failure the destination file is deleted through its own stream and then
                    // closed, so no partial output is left.
                    File.Delete(destination.Stream);
                    destination.CloseFile(false);
                }
                throw;
            }
            finally
            {
                source?.CloseFile(false);
            }
        }

        /// <summary>
        /// Only sharing violations are retried; any other exception propagates at once.
        /// </summary>
        private SecFile OpenFile(string path, FileMode fileMode, FileSystemRights fileSystemRights, FileShare fileShare)
        {
            var tries = 0;
            while (true)
            {
                try
                {
                    return new SecFile(path, DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path), fileMode, fileSystemRights, fileShare);
                }
                catch (SharingViolationException)
                {
                    tries++;
                    // Trace: failures 1 to 3 each wait 0.5 s, and the fourth is rethrown, so at
                    // most about 1.5 s of waiting.
                    if (tries >= 4) throw;
                    // Blocks the calling thread during the wait.
                    Task.Delay(TimeSpan.FromSeconds(0.5)).Wait();
                }
            }
        }

        #endregion

        #region Directory

        /// <summary>
        /// Creates an encrypted directory
        /// </summary>
        public string CreateEncryptedDirectory(string physicalDestinationPath)
        {
            var result = CreateDirectory(physicalDestinationPath, true);
            return result;
        }

        /// <summary>
        /// Creates a plaintext directory
        /// </summary>
        public string CreatePlaintextDirectory(string physicalDestinationPath)
        {
            var result = CreateDirectory(physicalDestinationPath, false);
            return result;
        }

        /// <summary>
        /// Creates a directory
        /// </summary>
        public string CreateDirectory(string physicalDestinationPath, bool createEncrypted)
        {
            // CreateNew with FileShare.None goes through the convenience constructor, so the
            // folder is always newly created and access is verified.
            using (var directory = new SecDirectory(physicalDestinationPath, FileMode.CreateNew, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Synchronize,
                                  FileShare.None, createEncrypted))
            {
                // The returned path can differ from the requested one when the folder name was
                // encrypted.
                return directory.FullPath;
            }
        }

        #endregion

        #region Filename related

        public string EncryptFilename(string path)
        {
            var result = CryptFilename(path, true);
            return result;
        }

        public string DecryptFilename(string path)
        {
            var result = CryptFilename(path, false);
            return result;
        }

        public string CryptFilename(string path, bool encrypt)
        {
            if (!encrypt)
            {
                var virtualFilename = FilenameHelper.RemoveRenteviaAffixesIfRequired(Path.GetFileName(path));
                // The decoded value is discarded, so this step only matters if decoding the
                // current name fails, which would stop the call before the item is opened.
                _core.EncryptionService.DecodeName(virtualFilename, _core.CurrentUser);
            }

            // Opened without sharing, because changing filename encryption renames the item.
            using (var item = SecItem.Get(path, FileMode.Open, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.None, FileFlags.WriteThrough, FileAttributes.Normal))
            {
                item.ChangeFilenameEncryption(encrypt);

                // Returns the path after the change, which carries the new encoded or decoded
                // name.
                return item.FullPath;
            }
        }

        #endregion

        #region Permissions

        /// <summary>
        /// Changes the permissions of an encrypted path.
        /// </summary>
        /// <param name="targetItem">The target item</param>
        /// <param name="accessKeyHolder">The Key (Datastractures of KeyHolders) to add as permission</param>
        public string SetPermissions(string targetItem, System.Collections.Generic.List<IKeyHolder> accessKeyHolder)
        {
            using (var item = SecItem.Get(targetItem, FileMode.Open, FileSystemRights.Read | FileSystemRights.Write | FileSystemRights.Delete | FileSystemRights.Synchronize, FileShare.ReadWrite, FileFlags.WriteThrough, FileAttributes.Normal))
            {
                // Plaintext items are left unchanged, but their path is still returned.
                if (item.IsEncrypted)
                    item.SetKeyHolders(accessKeyHolder);
                return item.FullPath;
            }
        }

        #endregion
    }
}
