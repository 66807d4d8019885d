/*
 * Turns path strings into PhysicalPath or VirtualPath objects by checking whether they start with
 * the configured drive letter. ToPathDescriptor sends strings, entry infos and storage items to
 * ToPhysicalPath or ToVirtualPath. Both dependencies are read from global singletons when the
 * service is created.
 */
namespace Rentevia.FileSystem
{
	using System;
	using System.Linq;
	using Rentevia.Core;
	using Rentevia.Desktop;
	using Rentevia.UI.WPF;
	using Fenvivia.Common;
	using Fenvivia.Common.IO;
	using Fenvivia.Common.Storage;

	public class PathConverterService : IPathConverterService, IPathCreatorService
	{
		private readonly IFileSystemService _fileSystemService = BCApp.ServicesHolder.FileSystemService;
		private readonly IVolumeSettings _volumeSettings = Core.DefaultRenteviaSettings.Instance.VolumeSettings;

		[Obsolete("Only ServicesHolder is allowed to create the Service")]
		public PathConverterService()
		{
		}

		public PathDescriptor ToPathDescriptor(string absolutePath)
		{
			// The drive-letter test here is case-insensitive, like the checks in ToPhysicalPath
			// and ToVirtualPath, so a lowercase drive path goes to ToVirtualPath.
			if (!absolutePath.CaseInsensitiveStartsWith(_volumeSettings.DriveLetter))
			{
				return ToPhysicalPath(absolutePath);
			}
			
			return ToVirtualPath(absolutePath);
		}

		public PathDescriptor ToPathDescriptor(FileSystemEntryInfo info)
		{
			return ToPathDescriptor(info.FullPath);
		}

		public PathDescriptor ToPathDescriptor(StorageEntryInfo item)
		{
			return ToPathDescriptor(item.Id);
		}

		public PhysicalPath ToPhysicalPath(string absolutePhysicalPath)
		{
			// Rejects blank input, paths on the virtual drive, and strings with neither a volume
			// separator nor a UNC form, so "C:\a" passes while "a\b" throws.
			if (
				string.IsNullOrWhiteSpace(absolutePhysicalPath)
				|| absolutePhysicalPath.CaseInsensitiveStartsWith(this._volumeSettings.DriveLetter)
				|| (!absolutePhysicalPath.Contains(Path.VolumeSeparatorChar) && !Path.IsUncDrive(absolutePhysicalPath))
				)
				throw new PathConverterException(absolutePhysicalPath, "Invalid absolutePhysicalPath");

			return new PhysicalPath(absolutePhysicalPath, this);
		}

		public VirtualPath ToVirtualPath(string relativeOrAbsoluteVirtualPath)
		{
			var driveLetter = _volumeSettings.DriveLetter;

			if (relativeOrAbsoluteVirtualPath.CaseInsensitiveStartsWith(driveLetter))
			{
				// Strips the drive-letter prefix and keeps the rest; the lambda reads the current
				// DriveLetter each time it is invoked.
				return new VirtualPath(relativeOrAbsoluteVirtualPath.Substring(driveLetter.Length), () => _volumeSettings.DriveLetter, this);
			}

			// Any other string with a volume separator at index 1, such as "C:\x", names another
			// drive and is rejected.
			if (string.IsNullOrWhiteSpace(relativeOrAbsoluteVirtualPath) || (relativeOrAbsoluteVirtualPath.Length > 1 && relativeOrAbsoluteVirtualPath[1].Equals(Path.VolumeSeparatorChar)))
				throw new PathConverterException(relativeOrAbsoluteVirtualPath, "Invalid relativeOrAbsoluteVirtualPath");
			
			return new VirtualPath(relativeOrAbsoluteVirtualPath,() => _volumeSettings.DriveLetter, this);
		}

		public VirtualPath ToVirtualPath(FileContext fileContext)
		{
			return ToVirtualPath(fileContext.Path);
		}

		public PhysicalPath ToPhysicalPath(VirtualPath path)
		{
			// Converting between the two forms goes through the file system service, which maps an
			// absolute path to its plain or virtual counterpart.
			return new PhysicalPath(_fileSystemService.GetPlainPath(path.Absolute),this);
		}

		public VirtualPath ToVirtualPath(PhysicalPath path)
		{
			return new VirtualPath(_fileSystemService.GetVirtualPath(path.Absolute), () => _volumeSettings.DriveLetter, this);
		}
	}
}
