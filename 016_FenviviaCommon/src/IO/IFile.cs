using System;
using System.Collections.Generic;
using System.IO;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// File operations using the program's own FileMode, FileShare and FileSystemRights enums,
    /// whose values match the native constants.
    /// </summary>
    public interface IFile
    {
        /// <summary>
        /// True only for an existing file; a directory at the path gives false.
        /// </summary>
        bool Exists(string path);

        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        FileAttributes GetAttributes(string path);


        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        void SetAttributes(string path, FileAttributes value);

        /// <summary>
        /// Declares no exceptions. The preserveDates flag decides whether the copy keeps the source
        /// file's timestamps.
        /// </summary>
        void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates);

        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="IsADirectoryException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        void Delete(string path, bool ignoreReadOnly);

        /// <summary>
        /// Works on an open stream, so the file is reached through the stream and not by path.
        /// </summary>
        void Delete(FileStream stream);

        /// <summary>
        /// Returns information about a single entry, next to IDirectory.GetFileSystemEntryInfos,
        /// which lists a whole folder.
        /// </summary>
        FileSystemEntryInfo GetFileSystemEntryInfo(string path);

        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="IOException"></exception>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentException"></exception>
        void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime);

        /// <exception cref="IOException"></exception>
        void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime);

        /// <summary>
        /// Applies attributes and timestamps through one open handle, so another process cannot
        /// change the file between the two steps.
        /// </summary>
        void SetAttributesAndFileTime(FileStream stream, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime);


        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes);

        /// <exception cref="FileNotFoundException"></exception>
        /// <exception cref="NotADirectoryException"></exception>
        /// <exception cref="PathTooLongException"></exception>
        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="IOException"></exception>
        /// <exception cref="ArgumentException"></exception>
        void Move(string sourcePath, string destinationPath, MoveFileOptions options);

        /// <exception cref="UnauthorizedAccessException"></exception>
        /// <exception cref="SharingViolationException"></exception>
        /// <exception cref="IOException"></exception>
        /// <exception cref="ArgumentException"></exception>
        void Move(FileStream stream,  string destinationPath );

        /// <summary>
        /// Lists the alternate data streams of a file, which a plain copy of the main stream would
        /// leave behind.
        /// </summary>
        List<AlternateDataStreamInfo> GetAlternateDataStreamInfos(string path);
    }
}
