using Rentevia.Core;
using Rentevia.Desktop;
using Fenvivia.Common;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;
using System;
using System.Linq;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Service to covert between path structures.
    /// </summary>
    public class PathConverterService : IPathConverterService, IPathCreatorService
    {
        private readonly IFileSystemService _fileSystemService;
        private readonly IVolumeSettings _volumeSettings;

        /// <summary>
        /// Base constructor.
        /// </summary>
        /// <param name="fileSystemService">FileSystemService from core containing funtions to decrypt relevant path parts of the given path and return a plain path.</param>
        /// <param name="volumeSettings">VolumeSettings from core containing the drive letter of the currently mounted virtual drive.</param>
        public PathConverterService(IFileSystemService fileSystemService, IVolumeSettings volumeSettings)
        {
            _fileSystemService = fileSystemService;
            _volumeSettings = volumeSettings;
        }

        /// <summary>
        /// Create a new PathDescriptor from the given absolute path.
        /// </summary>
        public PathDescriptor ToPathDescriptor(string absolutePath)
        {
            // The prefix test here is case-insensitive, like the checks in ToPhysicalPath and
            // ToVirtualPath.
            var absolutePathDescriptor = absolutePath.CaseInsensitiveStartsWith(_volumeSettings.DriveLetter) ? (PathDescriptor)ToVirtualPath(absolutePath) : ToPhysicalPath(absolutePath);
            return absolutePathDescriptor;
        }

        /// <summary>
        /// Create a new PathDescriptor from the given file system entry info.
        /// </summary>
        /// <seealso cref="ToPathDescriptor(string)"/>
        public PathDescriptor ToPathDescriptor(FileSystemEntryInfo info)
        {
            return this.ToPathDescriptor(info.FullPath);
        }

        /// <summary>
        /// Create a new PathDescriptor from the given <see cref="StorageEntryInfo"/>.
        /// </summary>
        /// <seealso cref="ToPathDescriptor(string)"/>
        public PathDescriptor ToPathDescriptor(StorageEntryInfo item)
        {
            return this.ToPathDescriptor(item.Id);
        }

        public PhysicalPath ToPhysicalPath(string absolutePhysicalPath)
        {
            // Rejects empty input, paths on the virtual drive, and paths with neither a volume
            // separator nor a UNC root, e.g. "folder\file".
            if (string.IsNullOrWhiteSpace(absolutePhysicalPath)
                || absolutePhysicalPath.CaseInsensitiveStartsWith(_volumeSettings.DriveLetter)
                || (!absolutePhysicalPath.Contains(Path.VolumeSeparatorChar) && !Path.IsUncDrive(absolutePhysicalPath)))
            {
                throw new PathConverterException(absolutePhysicalPath, "Invalid path for physical path");
            }

            return new PhysicalPath(absolutePhysicalPath, this);
        }

        public VirtualPath ToVirtualPath(string relativeOrAbsoluteVirtualPath)
        {
            var currentDriverLetter = _volumeSettings.DriveLetter;

            // Stored relative to the drive letter, and the letter is read through a delegate so
            // the path follows a later remount under another letter.
            if (relativeOrAbsoluteVirtualPath.CaseInsensitiveStartsWith(currentDriverLetter))
            {
                // Virtual path is absolute, but still needs to be handled as relative path
                return new VirtualPath(relativeOrAbsoluteVirtualPath.Substring(currentDriverLetter.Length), () => _volumeSettings.DriveLetter, this);
            }

            // Rejects empty input and any other drive-letter path, such as "C:\x", which cannot be
            // relative to the virtual drive.
            if (string.IsNullOrWhiteSpace(relativeOrAbsoluteVirtualPath) || ((relativeOrAbsoluteVirtualPath.Length > 1) && relativeOrAbsoluteVirtualPath[1].Equals(Path.VolumeSeparatorChar)))
            {
                throw new PathConverterException(relativeOrAbsoluteVirtualPath, "Invalid path for virtual path");
            }

            return new VirtualPath(relativeOrAbsoluteVirtualPath, () => _volumeSettings.DriveLetter, this);
        }

        /// <summary>
        /// Convert a FileContext to a virtual path.
        /// </summary>
        public VirtualPath ToVirtualPath(FileContext fileContext)
        {
            var result = this.ToVirtualPath(fileContext.Path);
            return result;
        }

        /// <summary>
        /// Convert a virtual path to a physical path.
        /// </summary>
        public PhysicalPath ToPhysicalPath(VirtualPath path)
        {
            // Maps through the volume, which resolves encrypted names to the physical path.
            var physicalPath = new PhysicalPath(_fileSystemService.GetPlainPath(path.Absolute), this);
            return physicalPath;
        }

        /// <summary>
        /// Convert a physical path to a virtual path.
        /// </summary>
        public VirtualPath ToVirtualPath(PhysicalPath path)
        {
            // The converted path gets the same drive-letter delegate, so it also follows a later
            // letter change.
            var result = new VirtualPath(_fileSystemService.GetVirtualPath(path.Absolute), () => _volumeSettings.DriveLetter, this);
            return result;
        }
    }
}
