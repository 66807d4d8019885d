using System;
using System.Collections.Generic;
using System.Threading;
using Rentevia.Core.IO;

namespace Rentevia.Core
{
    /// <summary>
    /// Base class for encrypted volumes, contained by a mounter on a given path defined by user.
    /// </summary>
    public abstract class AbstractVolume
    {
        /// <summary>
        /// <see cref="MountState" /> of encrypted volume.
        /// </summary>
        public abstract MountState MountState { get; set; }

        /// <summary>
        /// Mounts the encrypted volume.
        /// </summary>
        public abstract void Mount();

        /// <summary>
        /// Unmounts the encrypted volume.
        /// </summary>
        public abstract void Unmount();

        /// <summary>
        /// Converts a given virtual path to physical path.
        /// </summary>
        /// <param name="path">Path to resolve.</param>
        public abstract string GetPath(string path);

        /// <summary>
        /// Returns a virtual path by converting a given absolute logical path.
        /// </summary>
        /// <param name="path">Path to get virtual path for.</param>
        public abstract string GetVirtualPath(string path);

        /// <summary>
        /// Returns information if given file is encrypted.
        /// </summary>
        /// <param name="path">Path to the file being checked.</param>
        /// <param name="keyHolders">IKeyHolders to decipher encrypted file.</param>
        /// <param name="user">User as current user.</param>
        public abstract bool IsEncryptedFile(string path, List<IKeyHolder> keyHolders, IUser user);

        /// <summary>
        /// Returns all permission ids of a permission path.
        /// </summary>
        public abstract List<string> GetPermissionIds(string virtualPath, bool verifyAccess);

        /// <summary>
        /// Sets the permission on a given file.
        /// </summary>
        /// <param name="absoluteVirtualPath">Virtual path to the file.</param>
        /// <param name="permissionKeyHolders">IKeyHolders with keys of the new permissions.</param>
        public abstract void SetPermissionForFile(string absoluteVirtualPath, List<IKeyHolder> permissionKeyHolders);

        /// <summary>
        /// Checks if the file name is encrypted.
        /// </summary>
        /// <param name="path">Absolute virtual path.</param>
        public abstract bool IsFileNameEncrypted(string path);

        /// <summary>
        /// Decrypts given file name.
        /// </summary>
        /// <param name="absoluteVirtualPath">Absolute virtual path.</param>
        public abstract void DecryptFilename(string absoluteVirtualPath);

        /// <summary>
        /// Encrypts given file name.
        /// </summary>
        /// <param name="absoluteVirtualPath">Absolute virtual path.</param>
        public abstract void EncryptFilename(string absoluteVirtualPath);

        /// <summary>
        /// Encrypts file from path to destination path.
        /// </summary>
        /// <param name="absoluteVirtualSourcePath">Absolute virtual source path.</param>
        /// <param name="absoluteVirtualDestinationPath">Absolute virtual destination path.</param>
        public abstract void EncryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken);

        /// <summary>
        /// Decrypts file from path to destination path.
        /// </summary>
        /// <param name="absoluteVirtualSourcePath">Absolute virtual source path.</param>
        /// <param name="absoluteVirtualDestinationPath">Absolute virtual destination path.</param>
        public abstract void DecryptFile(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath, IProgress<ByteProgress> progress, CancellationToken cancellationToken);

        /// <summary>
        /// Creates a new encrypted directory.
        /// </summary>
        /// <param name="absoluteVirtualPath">Absolute virtual path to the folder.</param>
        public abstract void CreateEncryptedDirectory(string absoluteVirtualPath);

        /// <summary>
        /// Creates a new plaintext directory.
        /// </summary>
        /// <param name="absoluteVirtualPath">Absolute virtual path to the folder.</param>
        public abstract void CreatePlaintextDirectory(string absoluteVirtualPath);

        /// <summary>
        /// Deletes item (files &amp; directories).
        /// </summary>
        /// <param name="absoluteVirtualPath">Absolute virtual path.</param>
        public abstract void DeleteItem(string absoluteVirtualPath);

        /// <summary>
        /// Prepares directories for deletion
        /// </summary>
        /// <param name="phyiscalPathToDelete">Physical item path.</param>
        public abstract void PrepareForDeletion(string phyiscalPathToDelete);

        /// <summary>
        /// Copies THE SOURCE folder's security descriptor to THE DESTINATION directoy.
        /// </summary>
        /// <param name="absoluteVirtualSourcePath">virtual path to the source folder to copy the properties from.</param>
        /// <param name="absoluteVirtualDestinationPath">virtual path to the destination folder to copy the properties to.</param>
        public abstract void CopyDirectoryProperties(string absoluteVirtualSourcePath, string absoluteVirtualDestinationPath);
    }
}
