using System;
using Rentevia.Core.Annotations;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Storage
{
    /// <summary>
    /// Interface that exposes the public properties required for a storage entry info.
    /// </summary>
    public interface IStorageEntryInfo
    {
        /// <summary>
        /// Gets the file ID.
        /// </summary>
        string Id { get; }

        /// <summary>
        /// Gets the parent file ID.
        /// </summary>
        /// <value>The parents file ID or 'null', if the parent is the root folder.</value>
        string ParentId { get; }

        /// <summary>
        /// Gets the name of the file. 
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the file size. 
        /// </summary>
        long FileSize { get; }

        /// <summary>
        /// Gets the creation date in local time.
        /// </summary>
        DateTime Created { get; }

        /// <summary>
        /// Gets the last accessed date in local time.
        /// </summary>
        DateTime LastAccessed { get; }

        /// <summary>
        /// Gets the last updated date in local time.
        /// </summary>
        DateTime LastModified { get; }

        /// <summary>Specifies whether the file is a directory (folder).</summary>
        bool IsDirectory { get; }

        /// <summary>
        /// Gets the additional attributes of cloud provider specific system files and folders.
        /// </summary>
        FileAttributes Attributes { get; }

        /// <summary>
        /// Returns the value used as the basis for this entry's hash.
        /// </summary>
        string GetHashBase();
    }
}
