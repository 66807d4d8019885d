/*
 * Adds a file-state cache on top of the directory-watcher-aware file layer. Attribute and
 * entry-info reads go through FileCache.GetOrLoadAttributes, with the base lookup passed in as a
 * delegate. Each mutating call runs the base operation first and then invalidates the cached entry
 * for the affected path, giving a reason and, for copies and moves, the new path. Streams it opens
 * are wrapped in CacheAwareFileStreamImpl, and the stream overloads cast back to that type to read
 * FullPath. Moving a stream also re-keys the static CachedWriteStreams map under its shared lock,
 * so that map follows the stream's new path.
 */
using System;
using System.IO;
using Alphaleonis.Win32.Filesystem;
using Rentevia.Core.Annotations;

namespace Fenvivia.Common.IO
{
    public class CacheAwareFileImpl : DirectoryWatcherAwareFileImpl
    {
        public CacheAwareFileImpl()
        {
        }

        public override FileAttributes GetAttributes(string path)
        {
            // The base lookup is handed over as a lambda rather than called here, so FileCache
            // decides whether it runs.
            return FileCache.GetOrLoadAttributes(path, () => base.GetAttributes(path));
        }

        public override void SetAttributes(string path, FileAttributes value)
        {
            base.SetAttributes(path, value);
            // Invalidation comes after the base call, so if the base call throws, the cached
            // attributes are left as they were.
            Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, path);
        }

        public override void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates)
        {
            base.Copy(existingPath, destinationPath, options, preserveDates);
            // The cache entry is keyed on the source path, and the destination travels in the args
            // as NewPath.
            Invalidate(FileCacheItemInvalidatedReason.ItemCopied, existingPath, new FileCacheItemInvalidatedArgs { NewPath = destinationPath });
        }

        public override void Delete(string path, bool ignoreReadOnly)
        {
            base.Delete(path, ignoreReadOnly);
            Invalidate(FileCacheItemInvalidatedReason.ItemDeleted, path);
        }

        public override void Delete(FileStream stream)
        {
            // The as-cast yields null for any stream that is not a CacheAwareFileStreamImpl, and
            // that null is then passed to the base call and used below.
            var cacheAwareStream = stream as CacheAwareFileStreamImpl;
            base.Delete(cacheAwareStream);

            // The wrapper is closed with the bool overload only after the base delete has
            // finished.
            cacheAwareStream.Close(true);
        }

        public override FileSystemEntryInfo GetFileSystemEntryInfo(string path)
        {
            return FileCache.GetOrLoadAttributes(path, () => base.GetFileSystemEntryInfo(path));
        }

        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
            Invalidate(FileCacheItemInvalidatedReason.TimesChanged, path);
        }

        public override void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime);
            var cacheAwareStream = stream as CacheAwareFileStreamImpl;
            Invalidate(FileCacheItemInvalidatedReason.TimesChanged, cacheAwareStream.FullPath);
        }

        public override void SetAttributesAndFileTime(FileStream stream, FileAttributes attributes, DateTime creationTime,
            DateTime lastAccessTime, DateTime lastWriteTime)
        {
            base.SetAttributesAndFileTime(stream, attributes, creationTime, lastAccessTime, lastWriteTime);

            var cacheAwareStream = stream as CacheAwareFileStreamImpl;

            // Zero attributes are treated as "no attribute change", so only a non-zero value such
            // as ReadOnly raises AttributesChanged.
            if (attributes != 0)
            {
                Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, cacheAwareStream.FullPath);
            }

            // This layer treats DateTime.MinValue as "time not set". If any one of the three times
            // is set, a single TimesChanged invalidation covers all of them.
            if (creationTime != DateTime.MinValue || lastAccessTime != DateTime.MinValue || lastWriteTime != DateTime.MinValue)
            {
                Invalidate(FileCacheItemInvalidatedReason.TimesChanged, cacheAwareStream.FullPath);
            }
        }

        public override FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share,
            FileFlags flags, FileAttributes attributes)
        {
            // The raw stream from InternalOpen is wrapped together with the caller's path, which
            // later becomes the wrapper's FullPath.
            FileStream result = new CacheAwareFileStreamImpl(path, InternalOpen(path, mode, rights, share, flags, attributes));
            return result;
        }

        protected override System.IO.FileStream InternalOpen(string path, FileMode mode, FileSystemRights rights, FileShare share,
            FileFlags flags, FileAttributes attributes)
        {
            var stream = base.InternalOpen(path, mode, rights, share, flags, attributes);

            // Only modes that can create a file raise ItemCreated. OpenOrCreate raises it even
            // when the file already existed, while Open, Truncate and Append never do.
            if (mode == FileMode.Create || mode == FileMode.CreateNew || mode == FileMode.OpenOrCreate)
            {
                Invalidate(FileCacheItemInvalidatedReason.ItemCreated, path);
            }

            return stream;
        }

        public override void Move(FileStream stream, string destinationPath)
        {
            var cacheAwareStream = stream as CacheAwareFileStreamImpl;

            // We need the original path for later, because cacheAwareStream.FullPath will be modified
            var oldPath = cacheAwareStream.FullPath;

            base.Move(cacheAwareStream, destinationPath);

            // The stream is cached with the full path as key, so we also need to update the path in the cache
            lock (CacheAwareFileStreamImpl.CachedWriteStreamsLock)
            {
                // The entry is re-keyed only if one exists for the old path, and it keeps its
                // stored long value. The lock is the same one the stream class uses, so other
                // users of the map never see the entry under both paths.
                if (CacheAwareFileStreamImpl.CachedWriteStreams.TryGetValue(oldPath, out long sameStream))
                {
                    CacheAwareFileStreamImpl.CachedWriteStreams.Remove(oldPath);
                    CacheAwareFileStreamImpl.CachedWriteStreams[cacheAwareStream.FullPath] = sameStream;
                }
            }

            // The invalidation uses the path captured before the move, because the cache still
            // knows the file by that path.
            Invalidate(FileCacheItemInvalidatedReason.ItemMoved, oldPath, new FileCacheItemInvalidatedArgs { NewPath = destinationPath });
        }

        public override void Move(string sourcePath, string destinationPath, MoveFileOptions options)
        {
            base.Move(sourcePath, destinationPath, options);
            Invalidate(FileCacheItemInvalidatedReason.ItemMoved, sourcePath, new FileCacheItemInvalidatedArgs { NewPath = destinationPath });
        }

        public void Invalidate(FileCacheItemInvalidatedReason reason, string path,[CanBeNullAttribute] FileCacheItemInvalidatedArgs args = null)
        {
            // The third argument is always false from this class, whatever the reason.
            FileCache.Invalidate(reason, path, false, args);
        }
    }
}
