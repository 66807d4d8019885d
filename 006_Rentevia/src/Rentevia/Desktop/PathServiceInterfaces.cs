using System;
using Rentevia.Core.Annotations;
using Rentevia.FileSystem;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;

namespace Rentevia.Desktop
{
    #region IPathCreatorService

    /// <summary>
    /// Defines the contract for a path creator service
    /// </summary>
    public interface IPathCreatorService
    {
        /// <summary>
        /// Convert the path to a <see cref="PathDescriptor"/> instance
        /// </summary>
        [NotNull]
        PathDescriptor ToPathDescriptor([NotNull] string absolutePath);

        /// <summary>
        /// Convert the file system entry to a <see cref="PathDescriptor"/> instance
        /// </summary>
        [NotNull]
        PathDescriptor ToPathDescriptor([NotNull] FileSystemEntryInfo info);

        /// <summary>
        /// Convert the storage entry to a <see cref="PathDescriptor"/> instance
        /// </summary>
        [NotNull]
        PathDescriptor ToPathDescriptor(StorageEntryInfo item);

        /// <summary>
        /// Convert the path to a <see cref="PhysicalPath"/> instance
        /// </summary>
        [NotNull]
        PhysicalPath ToPhysicalPath([NotNull] string absolutePhysicalPath);

        /// <summary>
        /// Convert the path to a <see cref="VirtualPath"/> instance
        /// </summary>
        [NotNull]
        VirtualPath ToVirtualPath([NotNull] string relativeOrAbsoluteVirtualPath);

        /// <summary>
        /// Convert the file context to a <see cref="VirtualPath"/> instance
        /// </summary>
        [NotNull]
        VirtualPath ToVirtualPath([NotNull] FileContext fileContext);
    }

    #endregion

    #region IPathDescriptor

    /// <summary>
    /// Defines the contract for a path descriptor
    /// </summary>
    public interface IPathDescriptor
    {
        /// <summary>
        /// Drive letter of the mounted volume the path belongs to.
        /// </summary>
        [NotNull]
        string DriveLetter { get; }

        /// <summary>
        /// Full path including the drive part.
        /// </summary>
        [NotNull]
        string Absolute { get; }

        /// <summary>
        /// Path below the drive root.
        /// </summary>
        [NotNull]
        string Relative { get; }
    }

    #endregion

    #region IPathConverterService

    /// <summary>
    /// Defines the contract for a path converting service
    /// </summary>
    public interface IPathConverterService : IPathCreatorService
    {
        /// <summary>
        /// Convert a <see cref="VirtualPath"/> instance to a <see cref="PhysicalPath"/> instance
        /// </summary>
        [NotNull]
        PhysicalPath ToPhysicalPath([NotNull] VirtualPath path);

        /// <summary>
        /// Convert a <see cref="PhysicalPath"/> instance to a <see cref="VirtualPath"/> instance
        /// </summary>
        [NotNull]
        VirtualPath ToVirtualPath([NotNull] PhysicalPath path);
    }

    #endregion
}
