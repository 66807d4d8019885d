/*
 * Adds file-cache invalidation to the directory operations of its base. Each mutating override
 * first runs the base operation and then invalidates the affected path in FileCache, tagged with a
 * reason. If the base call throws, the invalidation is skipped. Entry listings go through
 * FileCache.GetOrLoadAttributes, with the base listing as the loader.
 */
using System;
using System.IO;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Caching;

namespace Fenvivia.Common.IO
{
    /// <inheritdoc />
    public class CacheAwareDirectoryImpl : DirectoryWatcherAwareDirectoryImpl
    {
        /// <inheritdoc />
        public override void SetAttributes(string path, FileAttributes attributes)
        {
            base.SetAttributes(path, attributes);
            Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, path);
        }

        /// <inheritdoc />
        public override void Create(string path)
        {
            base.Create(path);
            Invalidate(FileCacheItemInvalidatedReason.ItemCreated, path);
        }

        /// <inheritdoc />
        public override void Delete(string path, bool recursive, bool ignoreReadOnly)
        {
            base.Delete(path, recursive, ignoreReadOnly);
            Invalidate(FileCacheItemInvalidatedReason.ItemDeleted, path);
        }

        /// <inheritdoc />
        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
            Invalidate(FileCacheItemInvalidatedReason.TimesChanged, path);
        }

        /// <inheritdoc />
        public override void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetAttributesAndFileTime(path, attributes, creationTime, lastAccessTime, lastWriteTime);

            // A zero attributes value counts as not set. For example, passing 0 skips
            // AttributesChanged, while ReadOnly raises it.
            if (attributes != default(FileAttributes))
            {
                Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, path);
            }

            // One non-default time is enough to raise TimesChanged. A single call can raise both
            // reasons.
            if (creationTime != default(DateTime) || lastAccessTime != default(DateTime) || lastWriteTime != default(DateTime))
            {
                Invalidate(FileCacheItemInvalidatedReason.TimesChanged, path);
            }
        }

        public override FileSystemEntryInfo[] GetFileSystemEntryInfos(string path)
        {
            // The lambda defers the base directory listing, so the cache decides whether it runs.
            var result = FileCache.GetOrLoadAttributes(path, () => base.GetFileSystemEntryInfos(path));
            return result;
        }

        /// <inheritdoc />
        public override void Move(string sourcePath, string destinationPath)
        {
            base.Move(sourcePath, destinationPath);
            // Only the source path is invalidated. The destination travels as NewPath in the args.
            Invalidate(FileCacheItemInvalidatedReason.ItemMoved, sourcePath, new FileCacheItemInvalidatedArgs { NewPath = destinationPath });
        }

        /// <summary>
        /// Every override here goes through this method and always passes true as the third
        /// argument of FileCache.Invalidate. Only Move sets args.
        /// </summary>
        public void Invalidate(FileCacheItemInvalidatedReason reason, string path, [CanBeNull] FileCacheItemInvalidatedArgs args = null)
        {
            FileCache.Invalidate(reason, path, true, args);
        }
    }
}
