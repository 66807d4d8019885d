using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Directory operations behind an interface so callers can be tested without touching the disk.
    /// Methods report failures through the exception types listed on each one, not through return
    /// codes.
    /// </summary>
    public interface IDirectory
    {
        /// <summary>
        /// True only for an existing directory; a file at the path gives false.
        /// </summary>
        bool Exists(string path);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="FileNotFoundException"></exception>
        void SetAttributes(string path, FileAttributes attributes);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="FileNotFoundException"></exception>
        bool CanOpen(string path, FileSystemRights rights, FileShare share);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="NotADirectoryException"></exception>
        /// <exception cref="PathTooLongException"></exception>
        /// <exception cref="DirectoryNotFoundException"></exception>
        void Create(string path);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="NotADirectoryException"></exception>
        /// <exception cref="PathTooLongException"></exception>
        /// <exception cref="DirectoryNotFoundException"></exception>
        void Delete(string path, bool recursive, bool ignoreReadOnly);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="IOException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime);

        /// <summary>
        /// Sets attributes and all three timestamps in one call. Declares no exceptions, so callers
        /// cannot rely on any particular exception type here.
        /// </summary>
        void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime);

        /// <summary>
        /// Resolves a SpecialFolder value to a concrete path, including the program's own folders
        /// numbered 61 and above.
        /// </summary>
        string GetSpecialDirectory(SpecialFolder folder);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="PathTooLongException"></exception>
        /// <exception cref="DirectoryNotFoundException"></exception>
        FileSystemEntryInfo[] GetFileSystemEntryInfos(string path);

        /// <exception cref="DirectoryNotFoundException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="IOException"></exception>
        /// <exception cref="ArgumentException"></exception>
        void Move(string sourcePath, string destinationPath);
    }
}
