using System;
using System.Linq;

using Alphaleonis.Win32.Filesystem;

using Fenvivia.Common.Net4.Helpers;

namespace Fenvivia.Common.IO
{
	public class DirectoryImpl : IDirectory
	{
		public virtual bool Exists(string path)
		{
			// Paths under 261 characters use the standard check; longer ones need the long-path
			// layer.
			if (path.Length < 261)
			{
				return System.IO.Directory.Exists(path);
			}
			return Alphaleonis.Win32.Filesystem.Directory.Exists(path);
		}

		public virtual void Create(string path)
		{
			if (path.Length < 261)
			{
				System.IO.Directory.CreateDirectory(path);
				return;
			}
			Alphaleonis.Win32.Filesystem.Directory.CreateDirectory(path);
		}

		public virtual void Delete(string path, bool recursive, bool ignoreReadOnly)
		{
			Alphaleonis.Win32.Filesystem.Directory.Delete(path, recursive, ignoreReadOnly);
		}

		public virtual void SetAttributes(string path, FileAttributes attributes)
		{
			Alphaleonis.Win32.Filesystem.File.SetAttributes(path, (System.IO.FileAttributes)attributes);
		}

		/// <summary>
		/// Opens the directory with the given rights and sharing and closes it again.
		/// </summary>
		public virtual bool CanOpen(string path, FileSystemRights rights, FileShare share)
		{
			using (var handle = FileHelper.OpenDirectoryHandle(path, rights, share))
			{
				return !handle.IsInvalid;
			}
		}

		public virtual void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
		{
			using (var handle = FileHelper.OpenDirectoryHandle(path, FileSystemRights.WriteAttributes, FileShare.ReadWriteDelete))
			{
				FileHelper.SetFileTimeUsingFileHandle(handle, FileHelper.ToFileTime(creationTime), FileHelper.ToFileTime(lastAccessTime), FileHelper.ToFileTime(lastWriteTime));
			}
		}

		public virtual void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
		{
			using (var handle = FileHelper.OpenDirectoryHandle(path, FileSystemRights.WriteAttributes, FileShare.ReadWriteDelete))
			{
				FileHelper.SetAttributesAndFileTimeUsingFileHandle(handle, attributes, FileHelper.ToFileTime(creationTime), FileHelper.ToFileTime(lastAccessTime), FileHelper.ToFileTime(lastWriteTime));
			}
		}

		/// <summary>
		/// The folders of the system come from the framework, whose numbers SpecialFolder shares;
		/// the program's own folders (61 and above) lie in its settings folder.
		/// </summary>
		public virtual string GetSpecialDirectory(SpecialFolder folder)
		{
			switch (folder)
			{
				case SpecialFolder.CurrentWorkingDirectory:
					return Environment.CurrentDirectory;
				case SpecialFolder.RenteviaSettings:
					return SettingsHelper.RenteviaSettingsDirectoryPath;
				case SpecialFolder.RenteviaCache:
					return Path.Combine(SettingsHelper.RenteviaSettingsDirectoryPath, "Cache");
				case SpecialFolder.RenteviaTemp:
					return Path.Combine(System.IO.Path.GetTempPath(), SettingsHelper.SettingsFolderName);
				case SpecialFolder.RenteviaCrashLog:
					return Path.Combine(SettingsHelper.RenteviaSettingsDirectoryPath, "CrashLogs");
				case SpecialFolder.Analytics:
					return Path.Combine(SettingsHelper.RenteviaSettingsDirectoryPath, "Analytics");
				case SpecialFolder.RenteviaCEFLog:
					return Path.Combine(SettingsHelper.RenteviaSettingsDirectoryPath, "CEF");
				default:
					return Environment.GetFolderPath((Environment.SpecialFolder)folder);
			}
		}

		public virtual FileSystemEntryInfo[] GetFileSystemEntryInfos(string path)
		{
			return Alphaleonis.Win32.Filesystem.Directory.EnumerateFileSystemEntryInfos<Alphaleonis.Win32.Filesystem.FileSystemEntryInfo>(path).Select(info => info.ToCommonEntryInfo()).ToArray();
		}

		public virtual void Move(string sourcePath, string destinationPath)
		{
			Alphaleonis.Win32.Filesystem.Directory.Move(sourcePath, destinationPath);
		}
	}
}
