using System;

using Alphaleonis.Win32.Filesystem;

using Fenvivia.Common.Helpers;

namespace Fenvivia.Common.IO
{
	public class FileImpl : IFile
	{
		public virtual FileAttributes GetAttributes(string path)
		{
			return Alphaleonis.Win32.Filesystem.File.GetAttributes(path);
		}

		public virtual void SetAttributes(string path, FileAttributes value)
		{
			Alphaleonis.Win32.Filesystem.File.SetAttributes(path, value);
		}

		public virtual void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates)
		{
			Alphaleonis.Win32.Filesystem.File.Copy(existingPath, destinationPath, options, preserveDates);
		}

		public virtual void Delete(string path, bool ignoreReadOnly)
		{
			Alphaleonis.Win32.Filesystem.File.Delete(path, ignoreReadOnly);
		}

		public virtual bool Exists(string path)
		{
			// Paths under 261 characters use the standard check; longer ones need the long-path
			// layer.
			if (path.Length < 261)
			{
				return System.IO.File.Exists(path);
			}
			return Alphaleonis.Win32.Filesystem.File.Exists(path);
		}

		public virtual FileSystemEntryInfo GetFileSystemEntryInfo(string path)
		{
			try
			{
				return FileSystemEntryConverter.Convert(Alphaleonis.Win32.Filesystem.File.GetFileSystemEntryInfo(path));
			}
			catch (System.IO.DirectoryNotFoundException)
			{
				return null;
			}
			catch (System.IO.FileNotFoundException)
			{
				return null;
			}
		}

		public virtual void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
		{
			// Opened with only WriteAttributes and no sharing, enough to set the times while no
			// other handle writes.
			using (FileStream fs = File.Open(path, FileMode.Open, FileSystemRights.WriteAttributes, FileShare.None, FileFlags.None, default(FileAttributes)))
			{
				SetFileTime(fs, creationTime, lastAccessTime, lastWriteTime);
			}
		}

		public virtual void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
		{
			// DateTime.MinValue is passed as 0, which leaves that timestamp unchanged.
			long creationHandle = creationTime == DateTime.MinValue ? 0L : creationTime.ToFileTime();
			long lastAccessHandle = lastAccessTime == DateTime.MinValue ? 0L : lastAccessTime.ToFileTime();
			long lastWriteHandle = lastWriteTime == DateTime.MinValue ? 0L : lastWriteTime.ToFileTime();
			using (var creationMemory = Alphaleonis.Win32.SafeGlobalMemoryBufferHandle.CreateFromLong(creationHandle))
			using (var lastAccessMemory = Alphaleonis.Win32.SafeGlobalMemoryBufferHandle.CreateFromLong(lastAccessHandle))
			using (var lastWriteMemory = Alphaleonis.Win32.SafeGlobalMemoryBufferHandle.CreateFromLong(lastWriteHandle))
			{
				// Only works on a FileStreamImpl; any other stream fails the cast.
				if (!Alphaleonis.Win32.Filesystem.NativeMethods.SetFileTime(((FileStreamImpl)stream).GetSafeFileHandle(), creationMemory, lastAccessMemory, lastWriteMemory))
				{
					Alphaleonis.Win32.NativeError.ThrowException();
				}
			}
		}

		public virtual FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
		{
			// Flags and attributes are combined into one FileOptions bit set as the layer expects.
			FileOptions options = (FileOptions)flags | (FileOptions)attributes;
			return new FileStreamImpl(Alphaleonis.Win32.Filesystem.File.Open(path, mode, rights, share, options));
		}

		public virtual void Move(string sourcePath, string destinationPath, MoveFileOptions options)
		{
			Alphaleonis.Win32.Filesystem.File.Move(sourcePath, destinationPath, options);
		}

		public virtual void Move(FileStream stream, string destinationPath) {
			FileHelper.MoveFileUsingHandle(((FileStreamImpl)stream).GetSafeFileHandle(), Alphaleonis.Win32.Filesystem.Path.GetCorrectPath(destinationPath));
		}
	}
}
