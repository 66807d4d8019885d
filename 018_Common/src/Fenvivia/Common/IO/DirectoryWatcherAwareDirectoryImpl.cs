/*
 * Registers expected directory-watcher events with DirectoryWatcherExpectedEventsHelper before
 * handing each mutating directory operation to the logging layer. Registration always happens
 * before the base call, so any event the operation raises is already on record when it arrives. It
 * is not undone if the base call throws.
 */
using System;
using System.IO;
using Alphaleonis.Win32.Filesystem;

namespace Fenvivia.Common.IO
{
    public class DirectoryWatcherAwareDirectoryImpl : LoggingDirectoryImpl
    {
        public DirectoryWatcherAwareDirectoryImpl()
        {
        }

        public override void SetAttributes(string path, FileAttributes attributes)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.SetAttributes(path, attributes);
        }

        public override void Create(string path)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.Create(path);
        }

        public override void Delete(string path, bool recursive, bool ignoreReadOnly)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.Delete(path, recursive, ignoreReadOnly);
        }

        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
        }

        public override void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime,
            DateTime lastAccessTime, DateTime lastWriteTime)
        {
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(path);
            base.SetAttributesAndFileTime(path, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        public override void Move(string sourcePath, string destinationPath)
        {
            // A move affects two locations, so both the source and destination paths are
            // registered in one call.
            DirectoryWatcherExpectedEventsHelper.AddExpectedEvents(sourcePath, destinationPath);
            base.Move(sourcePath, destinationPath);
        }
    }
}
