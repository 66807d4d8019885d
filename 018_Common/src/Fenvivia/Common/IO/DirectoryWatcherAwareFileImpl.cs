/*
 * Registers expected directory-watcher events before delegating each mutating file operation to
 * the logging layer. Overloads that take a stream cast it directly to
 * DirectoryWatcherAwareFileStreamImpl to get its FullPath, so any other stream type causes an
 * InvalidCastException before anything is registered. Open wraps the stream from InternalOpen in
 * that type, which keeps later stream-based calls, and the stream's own writes, reporting the same
 * path. InternalOpen also invalidates FileCache entries when the file is opened with the ReadOnly
 * attribute requested.
 */
using System;
using System.IO;
using Alphaleonis.Win32.Filesystem;

namespace Fenvivia.Common.IO
{
    public class DirectoryWatcherAwareFileImpl : LoggingFileImpl
    {
        public DirectoryWatcherAwareFileImpl()
        {
        }

        public override void SetAttributes(string path, FileAttributes value)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.SetAttributes(path, value);
        }

        public override void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates)
        {
            // Both paths are registered because a copy creates or changes the destination while
            // the watcher may also report activity on the source.
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(existingPath, destinationPath);
            base.Copy(existingPath, destinationPath, options, preserveDates);
        }

        public override void Delete(string path, bool ignoreReadOnly)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.Delete(path, ignoreReadOnly);
        }

        public override void Delete(FileStream stream)
        {
            // A direct cast, unlike an as-cast, fails loudly on a foreign stream instead of
            // passing null on.
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(((DirectoryWatcherAwareFileStreamImpl)stream).FullPath);
            base.Delete(stream);
        }

        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
        }

        public override void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(((DirectoryWatcherAwareFileStreamImpl)stream).FullPath);
            base.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime);
        }

        public override void SetAttributesAndFileTime(FileStream stream, FileAttributes attributes, DateTime creationTime,
            DateTime lastAccessTime, DateTime lastWriteTime)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(((DirectoryWatcherAwareFileStreamImpl)stream).FullPath);
            base.SetAttributesAndFileTime(stream, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        public override FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share,
            FileFlags flags, FileAttributes attributes)
        {
            // The wrapper carries the caller's path, so later stream calls can register events
            // without knowing the path themselves.
            FileStream result = new DirectoryWatcherAwareFileStreamImpl(path, InternalOpen(path, mode, rights, share, flags, attributes));
            return result;
        }

        protected override System.IO.FileStream InternalOpen(string path, FileMode mode, FileSystemRights rights, FileShare share,
            FileFlags flags, FileAttributes attributes)
        {
            // The path is registered for every open mode, including read-only opens that change
            // nothing on disk.
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);

            // The check uses the attributes argument, not the file's current attributes. For
            // example, passing ReadOnly | Hidden sets wasReadOnly, while an existing read-only
            // file opened with 0 does not.
            bool wasReadOnly = (attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;
            var stream = base.InternalOpen(path, mode, rights, share, flags, attributes);

            if (wasReadOnly)
            {
                // Both content and attributes are invalidated after the open succeeds. If the base
                // open throws, neither invalidation runs.
                FileCache.Invalidate(FileCacheItemInvalidatedReason.FileContentChanged, path, false, null);
                FileCache.Invalidate(FileCacheItemInvalidatedReason.AttributesChanged, path, false, null);
            }

            return stream;
        }

        public override void Move(FileStream stream, string destinationPath)
        {
            // The stream's current path is read before the base move, which may update it.
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(((DirectoryWatcherAwareFileStreamImpl)stream).FullPath, destinationPath);
            base.Move(stream, destinationPath);
        }

        public override void Move(string sourcePath, string destinationPath, MoveFileOptions options)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(sourcePath, destinationPath);
            base.Move(sourcePath, destinationPath, options);
        }
    }
}
