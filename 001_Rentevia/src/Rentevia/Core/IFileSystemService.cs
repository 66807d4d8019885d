using Rentevia.Core.IO;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core
{
    /// <summary>
    /// Operations on the mounted virtual drive. Paths are virtual unless the name says plain.
    /// </summary>
    public interface IFileSystemService
    {
        bool IsVolumeMounted { get; }
        void MountVolume();
        void UnmountVolume();
        /// <summary>
        /// If verifyAccess is set, the check fails when the user cannot unlock the file.
        /// </summary>
        Dictionary<string, IKeyHolder> GetPermissionIds(string virtualPath, bool verifyAccess);
        /// <summary>
        /// Encrypts the file key again so that only the given holders can open the file.
        /// </summary>
        void SetPermissions(string virtualPath, List<IKeyHolder> permissionKeyHolders);

        /// <summary>
        /// Source and destination are absolute virtual paths. Progress is reported in bytes.
        /// </summary>
        void EncryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken);
        void DecryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken);

        void EncryptFilename(string virtualPath);
        void DecryptFilename(string virtualPath);

        /// <summary>
        /// Converts between plain and virtual paths, and the two methods are inverses.
        /// </summary>
        string GetPlainPath(string file);
        string GetVirtualPath(string file);

        bool IsEncryptedItem(string path);
        bool IsFileNameEncrypted(string path);

        /// <summary>
        /// False when the operation would do nothing, for example encrypting an item that is
        /// already encrypted.
        /// </summary>
        bool IsCryptOperationReasonable(string virtualPath, bool encrypt);

        /// <summary>
        /// Appended to the name of a folder that a bulk operation encrypts or decrypts into.
        /// </summary>
        string EncryptedItemSuffix { get; }
        string PlaintextItemSuffix { get; }

        void CreateEncryptedDirectory(string absoluteVirtualPath);
        void CreatePlaintextDirectory(string absoluteVirtualPath);
        void DeleteItem(string absoluteVirtualPath);
        /// <summary>
        /// Copies only directory properties, not the contents.
        /// </summary>
        void CopyDirectoryProperties(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath);

        /// <summary>
        /// Checks the files under the virtual path (the root: every valid location) for an
        /// outdated file format and updates them in a progress window; finished is called when it ends.
        /// </summary>
        void FixOutdatedFileFormat(string virtualPath, RecursiveEnumerableContext context, EventHandler<BulkOperationFinishedArgs<StorageEntryInfoWithRootItem>> finished);
    }
}
