/*
 * Declares the operations a service offers over a mountable volume: creating and mounting it,
 * assigning key holders as permissions on virtual paths, encrypting and decrypting file contents
 * and names, converting between plain and virtual paths, and creating or deleting directories and
 * copying their properties. Only member signatures appear here, so behaviour comes from each
 * implementation.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Rentevia.Core.IO;

namespace Rentevia.Core
{
    public interface IFileSystemService
    {
        bool IsVolumeMounted { get; }
        AbstractVolume CreateVolume();

        void CreateFolderKey(string path);

        void MountVolume();

        void UnmountVolume();

        Dictionary<string, IKeyHolder> GetPermissionIds(string virtualPath, bool verifyAccess);

        void SetPermissions(string virtualPath, List<IKeyHolder> permissionKeyHolders);

        List<IKeyHolder> RemovePermission(string virtualPath, string keyHolderIdToRemove, List<IKeyHolder> currentKeyHolders);

        /// <summary>
        /// Source and destination are both absolute virtual paths; progress is reported as
        /// ByteProgress values and the token lets callers cancel the operation.
        /// </summary>
        void EncryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken);

        void DecryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken);

        void EncryptFilename(string virtualPath);

        void DecryptFilename(string virtualPath);

        string GetPlainPath(string file);

        string GetVirtualPath(string file);

        bool IsEncryptedItem(string path);

        bool IsFileNameEncrypted(string path);

        /// <summary>
        /// The encrypt flag selects which direction is being checked for the given virtual path.
        /// </summary>
        bool IsCryptOperationReasonable(string virtualPath, bool encrypt);

        void CreateEncryptedDirectory(string absoluteVirtualPath);

        void CreatePlaintextDirectory(string absoluteVirtualPath);

        void DeleteItem(string absoluteVirtualPath);

        void CopyDirectoryProperties(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath);
    }
}
