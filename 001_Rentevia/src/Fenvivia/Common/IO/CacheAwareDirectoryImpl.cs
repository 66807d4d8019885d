/*
 * Adds a file cache layer to directory operations. Each change operation first runs the base
 * implementation and then invalidates the affected path in FileCache with a reason for the change.
 * GetFileSystemEntryInfos instead reads entries through the cache. Because invalidation follows
 * the base call, an operation that throws leaves the cache untouched.
 */
using System;
using System.IO;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.IO
{
    /// <summary>
    ///   Receives informations about structural changes of the filesystem and handles cache invalidation.
    ///   Due to the fact, that it, itself, represents another cache level, it overrides only methods of foundational
    ///   DirectoryImpl operations, for which changes cannot be obtained by DirectoryWatcher callbacks.
    /// </summary>
    public class CacheAwareDirectoryImpl : DirectoryWatcherAwareDirectoryImpl
    {
        public CacheAwareDirectoryImpl() : base()
        {

        }

        public override void SetAttributes(string path, FileAttributes attributes)
        {
            base.SetAttributes(path, attributes);

            Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, path);
        }

        public override void Create(string path)
        {
            base.Create(path);
            Invalidate(FileCacheItemInvalidatedReason.ItemCreated, path);
        }

        public override void Delete(string path, bool recursive, bool ignoreReadOnly)
        {
            base.Delete(path, recursive, ignoreReadOnly);
            Invalidate(FileCacheItemInvalidatedReason.ItemDeleted, path);
        }

        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
            Invalidate(FileCacheItemInvalidatedReason.TimesChanged, path);
        }
        public override void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetAttributesAndFileTime(path, attributes, creationTime, lastAccessTime, lastWriteTime);
            // Default attributes count as no change, so only a non-default value invalidates for
            // attributes. For example, default attributes with a new write time invalidate only
            // for times.
            if (attributes != default(FileAttributes))
            {
                Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, path);
            }
            // DateTime.MinValue marks a time left unset, and any one set time is enough. Both
            // checks may fire, giving two invalidations for one call.
            if (creationTime != DateTime.MinValue || lastAccessTime != DateTime.MinValue || lastWriteTime != DateTime.MinValue)
            {
                Invalidate(FileCacheItemInvalidatedReason.TimesChanged, path);
            }
        }

        public override FileSystemEntryInfo[] GetFileSystemEntryInfos(string path)
        {
            // The base listing is passed as a lambda, so FileCache decides whether and when to
            // call it.
            return FileCache.GetOrAddEntryInfos(path, () => base.GetFileSystemEntryInfos(path));
        }

        public override void Move(string sourcePath, string destinationPath)
        {
            base.Move(sourcePath, destinationPath);
            // Invalidation is keyed by the source path, and the destination travels in the args as
            // NewPath.
            Invalidate(FileCacheItemInvalidatedReason.ItemMoved, sourcePath, new FileCacheItemInvalidatedArgs(){NewPath = destinationPath});
        }

        /// <summary>
        /// Being public, this also lets other code invalidate a path directly with a reason of its
        /// choosing.
        /// </summary>
        public void Invalidate(FileCacheItemInvalidatedReason reason, string path, FileCacheItemInvalidatedArgs args = null)
        {
            FileCache.Invalidate(reason, path, true, args);
        }

    }
}
