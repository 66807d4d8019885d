/*
 * Adds a cache of per-path file metadata on top of a base file system. Attribute, existence and
 * entry-info queries go through FileCacheHelper.GetAttributesCached with a delegate that calls the
 * base implementation. Every changing operation calls the base first and then invalidates the
 * affected paths with a reason. Open wraps the base stream in a CacheAwareFileStreamImpl that
 * remembers its path. The stream-based SetFileTime and Move cast the stream back to that type to
 * find which path to invalidate.
 */
using System;

using Fenvivia.Common.IO;


// ReSharper disable once CheckNamespace
internal sealed class CachingFileSystem : DirectoryWatcherAwareFile
{
	public override FileAttributes GetAttributes(string arg)
	{
		// The lambda captures arg and runs base.GetAttributes only if the helper invokes it.
		return FileCacheHelper.GetAttributesCached(arg, () => base.GetAttributes(arg));
	}

	public override void SetAttributes(string fullPath, FileAttributes fileAttributes)
	{
    base.SetAttributes(fullPath, fileAttributes);
		// Invalidation comes after the base call, so if the base call throws, the cache is not
		// touched.
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, false, fullPath);
	}

	public override void Copy(string path, string destination, CopyOptions options, bool skipExisting)
	{
		base.Copy(path, destination, options, skipExisting);
		// Both the source and the destination path are handed to the helper.
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.ItemCopied, false, path, destination);
	}

	public override void Delete(string arg, bool recursively)
	{
		base.Delete(arg, recursively);
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.ItemDeleted, false, arg);
	}

	public override bool Exists(string arg)
	{
		// Uses the same cached helper as attributes, but with a delegate that returns a bool.
		return FileCacheHelper.GetAttributesCached(arg, () => base.Exists(arg));
	}

	public override FileSystemEntryInfo GetFileSystemEntryInfo(string arg)
	{
		return FileCacheHelper.GetAttributesCached(arg, () => base.GetFileSystemEntryInfo(arg));
	}

	public override void SetFileTime(string fullPath, DateTime creationTimeUtc, DateTime lastAccessTimeUtc, DateTime lastWriteTimeUtc)
	{
		base.SetFileTime(fullPath, creationTimeUtc, lastAccessTimeUtc, lastWriteTimeUtc);
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.TimesChanged, false, fullPath);
	}

	public override void SetFileTime(FileStream fileStream, DateTime creationTimeUtc, DateTime lastAccessTimeUtc, DateTime lastWriteTimeUtc)
	{
		base.SetFileTime(fileStream, creationTimeUtc, lastAccessTimeUtc, lastWriteTimeUtc);
		// The cast throws InvalidCastException for any stream that was not created by this class's
		// Open.
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.TimesChanged, false, ((CacheAwareFileStreamImpl)fileStream).FullPath);
	}

	public override FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags options, FileAttributes attributes)
	{
		var fileStreamImpl = base.Open(path, mode, rights, share, options, attributes);

		// Modes other than Open are treated as possibly creating the file, so its cached entry is
		// dropped; a plain Open leaves the cache as it is.
		if (mode != FileMode.Open)
			FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.ItemCreated, false, path);

		return new CacheAwareFileStreamImpl(path, (FileStreamImpl)fileStreamImpl);
	}

	public override void Move(FileStream fileStream, string dest)
	{
		// The path is read before base.Move, because after the move the file lives at dest.
		var fullPath = ((CacheAwareFileStreamImpl)fileStream).FullPath;
		base.Move(fileStream, dest);
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.ItemMoved, false, fullPath, dest);
	}

	public override void Move(string source, string destination, MoveFileOptions options)
	{
		base.Move(source, destination, options);
		FileCacheHelper.Invalidate(FileCacheItemInvalidatedReason.ItemMoved, false, source, destination);
	}

	public void NotifyItemsInvalidated(FileCacheItemInvalidatedReason reason, string[] directories)
	{
		// The caller's reason and directory list are passed straight to the helper.
		FileCacheHelper.Invalidate(reason, false, directories);
	}
}
