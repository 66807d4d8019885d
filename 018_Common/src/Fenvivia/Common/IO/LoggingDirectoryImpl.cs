using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Logs every failed directory operation and throws it on as the program's own IO exception,
    /// like LoggingFileImpl for files.
    /// </summary>
    public class LoggingDirectoryImpl : DirectoryImpl
    {
        public override bool Exists(string path)
        {
            return LoggingFileImpl.Run(nameof(Exists), path, () => base.Exists(path));
        }

        public override void SetAttributes(string path, FileAttributes attributes)
        {
            Run(nameof(SetAttributes), path, () => base.SetAttributes(path, attributes));
        }

        public override bool CanOpen(string path, FileSystemRights rights, FileShare share)
        {
            return LoggingFileImpl.Run(nameof(CanOpen), path, () => base.CanOpen(path, rights, share));
        }

        public override void Create(string path)
        {
            Run(nameof(Create), path, () => base.Create(path));
        }

        public override void Delete(string path, bool recursive, bool ignoreReadOnly)
        {
            Run(nameof(Delete), path, () => base.Delete(path, recursive, ignoreReadOnly));
        }

        public override void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Run(nameof(SetFileTime), path, () => base.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime));
        }

        public override void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Run(nameof(SetAttributesAndFileTime), path, () => base.SetAttributesAndFileTime(path, attributes, creationTime, lastAccessTime, lastWriteTime));
        }

        public override FileSystemEntryInfo[] GetFileSystemEntryInfos(string path)
        {
            return LoggingFileImpl.Run(nameof(GetFileSystemEntryInfos), path, () => base.GetFileSystemEntryInfos(path));
        }

        public override void Move(string sourcePath, string destinationPath)
        {
            Run(nameof(Move), sourcePath, () => base.Move(sourcePath, destinationPath));
        }

        private static void Run(string operation, string path, Action action)
        {
            LoggingFileImpl.Run<object>(operation, path, () =>
            {
                action();
                return null;
            });
        }
    }
}
