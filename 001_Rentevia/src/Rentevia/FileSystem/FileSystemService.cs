/*
 * Exposes one Volume, built around the given delegate, as the application's file-system service.
 * Mounting, permissions, encryption of files and names, path mapping and deletion are forwarded to
 * that volume. Permission ids are also paired with the current user's key holders, and the item
 * suffixes come from EncryptionService. Repairing outdated file formats is started as a bulk
 * operation and reported through a callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.IO;
using Rentevia.Desktop.BulkOperation;
using Rentevia.Desktop.Locations;
using Rentevia.Encryption;
using Rentevia.UI.WPF.BCApp;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.FileSystem
{
    public class FileSystemService : IFileSystemService
    {
        private readonly Volume volume;
        /// <summary>
        /// Taken from ServicesHolder when the instance is created, so later changes to the holder
        /// are not seen here.
        /// </summary>
        private readonly Core.UserManagement.IUserManagementService userManagementService = ServicesHolder.UserManagementService;

        [System.Obsolete("Only ServicesHolder is allowed to instantiate this class.")]
        public FileSystemService(IFileSystemDelegate @delegate)
        {
            // Each service instance owns its own Volume, and the delegate is not kept anywhere
            // else in this class.
            volume = new Volume(@delegate);
        }

        /// <summary>
        /// Any MountState other than Mounted gives false.
        /// </summary>
        public bool IsVolumeMounted => volume.MountState == MountState.Mounted;

        public void MountVolume()
        {
            volume.Mount();
        }

        public void UnmountVolume()
        {
            volume.Unmount();
        }

        /// <summary>
        /// Each id from the volume is paired with the current user's key holder for it, and
        /// verifyAccess is passed on unchanged. Dictionary.Add throws ArgumentException if the
        /// volume yields the same id twice.
        /// </summary>
        public Dictionary<string, IKeyHolder> GetPermissionIds(string virtualPath, bool verifyAccess)
        {
            var permissionIds = new Dictionary<string, IKeyHolder>();
            foreach (var permissionId in volume.GetPermissionIds(virtualPath, verifyAccess))
            {
                var keyHolder = userManagementService.CurrentUser.FindKeyHolder(permissionId);
                permissionIds.Add(permissionId, keyHolder);
            }

            return permissionIds;
        }

        public void SetPermissions(string virtualPath, List<IKeyHolder> permissionKeyHolders)
        {
            volume.SetPermissionForFile(virtualPath, permissionKeyHolders);
        }

        /// <summary>
        /// Both suffixes are read from EncryptionService on each access rather than stored.
        /// </summary>
        public string EncryptedItemSuffix => EncryptionService.EncryptedFolderSuffix;

        public string PlaintextItemSuffix => EncryptionService.DecryptedFolderSuffix;

        public void CreateEncryptedDirectory(string absoluteVirtualPath)
        {
            volume.CreateEncryptedDirectory(absoluteVirtualPath);
        }

        public void CreatePlaintextDirectory(string absoluteVirtualPath)
        {
            volume.CreatePlaintextDirectory(absoluteVirtualPath);
        }

        public void EncryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            volume.EncryptFile(absoluteVirtualSourcePath, absoluteVirtualDestinationPath, progress, cancellationToken);
        }

        public void DecryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken)
        {
            volume.DecryptFile(absoluteVirtualSourcePath, absoluteVirtualDestinationPath, progress, cancellationToken);
        }

        public void DecryptFilename(string virtualPath)
        {
            volume.DecryptFilename(virtualPath);
        }

        public void EncryptFilename(string virtualPath)
        {
            volume.EncryptFilename(virtualPath);
        }

        /// <summary>
        /// Forwards to the volume's GetPath. FixOutdatedFileFormat treats a null result as meaning
        /// there is no single path to repair.
        /// </summary>
        public string GetPlainPath(string file)
        {
            return volume.GetPath(file);
        }

        public string GetVirtualPath(string file)
        {
            return volume.GetVirtualPath(file);
        }

        /// <summary>
        /// The check runs on the path that volume.GetPath returns, not on the path passed in.
        /// </summary>
        public bool IsEncryptedItem(string path)
        {
            return EncryptionService.IsEncryptedItem(volume.GetPath(path));
        }

        public bool IsFileNameEncrypted(string path)
        {
            return volume.IsFileNameEncrypted(path);
        }

        public bool IsCryptOperationReasonable(string virtualPath, bool encrypt)
        {
            return volume.IsCryptOperationReasonable(virtualPath, encrypt);
        }

        public void DeleteItem(string absoluteVirtualPath)
        {
            volume.DeleteItem(absoluteVirtualPath);
        }

        public void CopyDirectoryProperties(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath)
        {
            volume.CopyDirectoryProperties(absoluteVirtualSourcePath, absoluteVirtualDestinationPath);
        }

        public void FixOutdatedFileFormat(string virtualPath, RecursiveEnumerableContext context, EventHandler<BulkOperationFinishedArgs<StorageEntryInfoWithRootItem>> finished)
        {
            // A path that maps to a physical path is repaired alone. When GetPlainPath gives null,
            // the path of every valid desktop location becomes a root instead.
            var physicalRootPaths = GetPlainPath(virtualPath) is string path ? new List<string> { path } : DesktopLocationManager.Instance.ValidDesktopLocations.Select(x => x.Path).ToList();
            var operation = RepairFileFormatBulkOperation.CreateChainedOperation(virtualPath, physicalRootPaths, context);
            // The handler is attached before the operation starts, so a run that finishes quickly
            // still reports to it. The method itself returns without waiting.
            operation.Finished += finished;
            // The repair runs off the caller's thread; the caller learns the result from finished.
            System.Threading.Tasks.Task.Run(() => operation.Run());
        }
    }
}
