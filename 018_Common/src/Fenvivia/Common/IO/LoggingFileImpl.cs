using System;
using System.Collections.Generic;
using Fenvivia.Common.Logging;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Logs every failed file operation and throws it on as the program's own IO exception (through
    /// ExceptionConverter), so the layers above see one family of exceptions. Streams are opened as
    /// LoggingFileStreamImpl, which keep the path they were opened with.
    /// </summary>
    public class LoggingFileImpl : FileImpl
    {
        public override bool Exists(string path)
        {
            return Run(nameof(Exists), path, () => base.Exists(path));
        }

        public override FileAttributes GetAttributes(string path)
        {
            return Run(nameof(GetAttributes), path, () => base.GetAttributes(path));
        }

        public override void SetAttributes(string path, FileAttributes value)
        {
            Run(nameof(SetAttributes), path, () => base.SetAttributes(path, value));
        }

        public override void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates)
        {
            Run(nameof(Copy), existingPath, () => base.Copy(existingPath, destinationPath, options, preserveDates));
        }

        public override void Delete(string path, bool ignoreReadOnly)
        {
            Run(nameof(Delete), path, () => base.Delete(path, ignoreReadOnly));
        }

        public override void Delete(FileStream stream)
        {
            Run(nameof(Delete), PathOf(stream), () => base.Delete(stream));
        }

        public override FileSystemEntryInfo GetFileSystemEntryInfo(string path)
        {
            return Run(nameof(GetFileSystemEntryInfo), path, () => base.GetFileSystemEntryInfo(path));
        }

        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Run(nameof(SetFileTime), path, () => base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime));
        }

        public override void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Run(nameof(SetFileTime), PathOf(stream), () => base.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime));
        }

        public override void SetAttributesAndFileTime(FileStream stream, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Run(nameof(SetAttributesAndFileTime), PathOf(stream), () => base.SetAttributesAndFileTime(stream, attributes, creationTime, lastAccessTime, lastWriteTime));
        }

        public override FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            return new LoggingFileStreamImpl(path, InternalOpen(path, mode, rights, share, flags, attributes));
        }

        protected override System.IO.FileStream InternalOpen(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            return Run(nameof(Open), path, () => base.InternalOpen(path, mode, rights, share, flags, attributes));
        }

        public override void Move(string sourcePath, string destinationPath, MoveFileOptions options)
        {
            Run(nameof(Move), sourcePath, () => base.Move(sourcePath, destinationPath, options));
        }

        /// <summary>
        /// After the move the stream's FullPath names the new place.
        /// </summary>
        public override void Move(FileStream stream, string destinationPath)
        {
            Run(nameof(Move), PathOf(stream), () => base.Move(stream, destinationPath));
            ((LoggingFileStreamImpl)stream).FullPath = destinationPath;
        }

        public override List<AlternateDataStreamInfo> GetAlternateDataStreamInfos(string path)
        {
            return Run(nameof(GetAlternateDataStreamInfos), path, () => base.GetAlternateDataStreamInfos(path));
        }

        private static string PathOf(FileStream stream)
        {
            return (stream as LoggingFileStreamImpl)?.FullPath;
        }

        private static void Run(string operation, string path, Action action)
        {
            Run<object>(operation, path, () =>
            {
                action();
                return null;
            });
        }

        internal static T Run<T>(string operation, string path, Func<T> action)
        {
            try
            {
                return action();
            }
            catch (Exception e)
            {
                Log.FileSystem.Verbose($"{operation} failed for '{path}': {e.GetType().Name} {e.Message}");
                // An exception the converter has no replacement for is thrown on unchanged.
                var converted = ExceptionConverter.Implementation?.ConvertException(e);
                if (converted == null)
                {
                    throw;
                }

                throw converted;
            }
        }
    }
}
