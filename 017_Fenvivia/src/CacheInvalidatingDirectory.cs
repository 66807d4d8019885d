using Fenvivia.Common.Logging;
using System.Collections.Generic;
using Fenvivia.Common.IO;

/// <summary>
/// Every change is made on disk first and then invalidated in the cache, so a failed operation
/// throws before the cache is touched and the cached state stays as it was.
/// </summary>
internal sealed class CacheInvalidatingDirectory : DirectoryWatcherAwareDirectoryImpl
{
    public CacheInvalidatingDirectory()
    {
    }

    /// <summary>
    /// Sets the file attributes.
    /// </summary>
    /// <param name="path">The file path.</param>
    /// <param name="attributes">The attributes to set.</param>
    public override void SetAttributes(string path, FileAttributes attributes)
    {
        base.SetAttributes(path, attributes);
        this.InvalidateItem(FileCacheItemInvalidatedReason.AttributesChanged, path);
    }

    /// <summary>
    /// Creates the directory.
    /// </summary>
    /// <param name="path">The directory path.</param>
    public override void Create(string path)
    {
        base.Create(path);
        this.InvalidateItem(FileCacheItemInvalidatedReason.ItemCreated, path);
    }

    /// <summary>
    /// Deletes the directory.
    /// </summary>
    /// <param name="path">The directory path.</param>
    /// <param name="recursive">if set to <c>true</c> the deletion is performed recursively.</param>
    /// <param name="ignoreNotExisting">if set to <c>true</c> any resulting FileNotFoundExceptions are ignored.</param>
    public override void Delete(string path, bool recursive, bool ignoreNotExisting)
    {
        base.Delete(path, recursive, ignoreNotExisting);
        this.InvalidateItem(FileCacheItemInvalidatedReason.ItemDeleted, path);
    }

    /// <summary>
    /// Determines whether the specified path exists.
    /// </summary>
    /// <param name="path">The directory path.</param>
    /// <returns>
    ///   <c>true</c> if the path exists; otherwise, <c>false</c>.
    /// </returns>
    public override bool Exists(string path)
    {
        // The directory flag is read from the cache, and the disk is queried only when the cache
        // has no entry. Any change made outside these methods must be invalidated explicitly, or
        // stale results come back.
        return FileCacheHelper.GetDirectoryFlagCached(path, () =>
        {
            return base.Exists(path);
        });
    }

    /// <summary>
    /// Sets the file times.
    /// </summary>
    /// <param name="path">The file path.</param>
    /// <param name="creationTime">The creation time.</param>
    /// <param name="lastAccessTime">The last access time.</param>
    /// <param name="lastWriteTime">The last write time.</param>
    public override void SetFileTime(string path, System.DateTime creationTime, System.DateTime lastAccessTime, System.DateTime lastWriteTime)
    {
        base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
        this.InvalidateItem(FileCacheItemInvalidatedReason.TimesChanged, path);
    }

    /// <summary>
    /// Gets the file system entries for a given directory.
    /// </summary>
    /// <param name="path">The directory path.</param>
    public override List<FileSystemEntryInfo> GetFileSystemEntryInfos(string path)
    {
        // Listings are cached under the attributes cache for the path, so every mutating method
        // above has to invalidate it.
        return FileCacheHelper.GetAttributesCached(path, () =>
        {
            return base.GetFileSystemEntryInfos(path);
        });
    }

    /// <summary>
    /// Moves the specified directory to the destination.
    /// </summary>
    /// <param name="sourcePath">The source path.</param>
    /// <param name="destinationPath">The destination path.</param>
    public override void Move(string sourcePath, string destinationPath)
    {
        base.Move(sourcePath, destinationPath);
        // Both paths are invalidated, because the source disappears and the destination appears.
        this.InvalidateItem(FileCacheItemInvalidatedReason.ItemMoved, sourcePath, destinationPath);
    }

    public void InvalidateItem(FileCacheItemInvalidatedReason reason, params string[] paths)
    {
        // The true flag is passed for every reason used in this class.
        FileCacheHelper.Invalidate(reason, true, paths);
    }

    /// <summary>
    /// just exists for the caching to be reasonable
    /// </summary>
    private bool InternalExists(string path)
    {
        return base.Exists(path);
    }

    /// <summary>
    /// just exists for the caching to be reasonable
    /// </summary>
    private List<FileSystemEntryInfo> InternalEnumerateFileSystemEntryInfos(string path)
    {
        return base.GetFileSystemEntryInfos(path);
    }
}
