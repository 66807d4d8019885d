/*
 * Implements the IFile operations on top of the AlphaFS file API, converting the project's own
 * enums and info types to and from the library's by casting or through conversion helpers.
 * Handle-based operations expect streams created by Open, which are FileStreamImpl wrappers whose
 * underlying Windows handle is passed to FileHelper native calls. GetFileSystemEntryInfo reports a
 * missing item as null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Alphaleonis.Win32.Filesystem;

using Fenvivia.Common.Helpers;

namespace Fenvivia.Common.IO
{
	public class FileImpl : IFile
	{
		public virtual FileAttributes GetAttributes(string path)
		{
			// The enum values are cast directly, so both attribute enums must share the same
			// numeric values.
			return (FileAttributes)Alphaleonis.Win32.Filesystem.File.GetAttributes(path);
		}

		public virtual void SetAttributes(string path, FileAttributes value)
		{
			Alphaleonis.Win32.Filesystem.File.SetAttributes(path, (System.IO.FileAttributes)value);
		}

		public virtual void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates)
		{
			Alphaleonis.Win32.Filesystem.File.Copy(existingPath, destinationPath, (Alphaleonis.Win32.Filesystem.CopyOptions)options, preserveDates);
		}

		public virtual void Delete(string path, bool ignoreReadOnly)
		{
			Alphaleonis.Win32.Filesystem.File.Delete(path, ignoreReadOnly);
		}

		public virtual bool Exists(string path)
		{
			// Paths of up to 260 characters, the classic Windows MAX_PATH limit, use the framework
			// check; longer ones go through AlphaFS, which supports long paths.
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
				// Not-found exceptions become null, so callers must check for null instead of
				// catching; any other exception still propagates.
				return Alphaleonis.Win32.Filesystem.File.GetFileSystemEntryInfo(path).ToCommonEntryInfo();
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
			// Opens with only WriteAttributes rights and no sharing, so no other handle can open
			// the file while the times are written.
			using (FileStream fs = File.Open(path, FileMode.Open, FileSystemRights.WriteAttributes, FileShare.None, FileFlags.None, default(FileAttributes)))
			{
				SetFileTime(fs, creationTime, lastAccessTime, lastWriteTime);
			}
		}

		public virtual void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
		{
			// Dates are converted to Windows file-time values before the native call.
			long creationHandle = FileHelper.ToFileTime(creationTime);
			long lastAccessHandle = FileHelper.ToFileTime(lastAccessTime);
			long lastWriteHandle = FileHelper.ToFileTime(lastWriteTime);
			// The cast means only FileStreamImpl streams, such as those from Open, are accepted;
			// any other FileStream throws InvalidCastException.
			FileHelper.SetFileTimeUsingFileHandle(((FileStreamImpl)stream).GetSafeFileHandle(), creationHandle, lastAccessHandle, lastWriteHandle);
		}

		public virtual void SetAttributesAndFileTime(FileStream stream, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
		{
			FileHelper.SetAttributesAndFileTimeUsingFileHandle(((FileStreamImpl)stream).GetSafeFileHandle(), attributes, FileHelper.ToFileTime(creationTime), FileHelper.ToFileTime(lastAccessTime), FileHelper.ToFileTime(lastWriteTime));
		}

		public virtual void Delete(FileStream stream)
		{
			FileHelper.DeleteFileUsingHandle(((FileStreamImpl)stream).GetSafeFileHandle());
		}

		public virtual List<AlternateDataStreamInfo> GetAlternateDataStreamInfos(string path)
		{
			return Alphaleonis.Win32.Filesystem.File.EnumerateAlternateDataStreams(path).Select(info => info.ToCommonStreamInfo()).ToList();
		}

		public virtual FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
		{
			return new FileStreamImpl(InternalOpen(path, mode, rights, share, flags, attributes));
		}

		protected virtual System.IO.FileStream InternalOpen(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
		{
			// Flags and attributes are combined with a bitwise OR into one FileOptions value, so
			// both reach the open call together; 4096 is the buffer size in bytes.
			FileOptions options = (FileOptions)flags | (FileOptions)attributes;
			return Alphaleonis.Win32.Filesystem.File.Open(path, (System.IO.FileMode)mode, (System.Security.AccessControl.FileSystemRights)rights, (System.IO.FileShare)share, 4096, (System.IO.FileOptions)options);
		}

		public virtual void Move(string sourcePath, string destinationPath, MoveFileOptions options)
		{
			Alphaleonis.Win32.Filesystem.File.Move(sourcePath, destinationPath, (MoveOptions)options);
		}

		public virtual void Move(FileStream stream, string destinationPath) {
			// The destination is resolved to a full path before the handle-based move.
			FileHelper.MoveFileUsingHandle(((FileStreamImpl)stream).GetSafeFileHandle(), Alphaleonis.Win32.Filesystem.Path.GetFullPath(destinationPath));
		}
	}
}
