using System;
using System.Collections.Generic;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Static facade over IFile. Implementation is set at program start (ImplementationConfig, or
    /// the console client's Main) before any member is called. The text and byte helpers use the
    /// framework's file functions, without the rights, flags and attributes of Open.
    /// </summary>
    public static class File
    {
        public static IFile Implementation { get; set; }

        public static bool Exists(string path)
        {
            return Implementation.Exists(path);
        }

        public static FileAttributes GetAttributes(string path)
        {
            return Implementation.GetAttributes(path);
        }

        public static void SetAttributes(string path, FileAttributes value)
        {
            Implementation.SetAttributes(path, value);
        }

        public static void Copy(string existingPath, string destinationPath, CopyOptions options, bool preserveDates)
        {
            Implementation.Copy(existingPath, destinationPath, options, preserveDates);
        }

        public static void Delete(string path, bool ignoreReadOnly)
        {
            Implementation.Delete(path, ignoreReadOnly);
        }

        public static void Delete(FileStream stream)
        {
            Implementation.Delete(stream);
        }

        public static void DeleteIfExists(string path, bool ignoreReadOnly = false)
        {
            if (Exists(path))
            {
                Delete(path, ignoreReadOnly);
            }
        }

        public static FileSystemEntryInfo GetFileSystemEntryInfo(string path)
        {
            return Implementation.GetFileSystemEntryInfo(path);
        }

        public static void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Implementation.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
        }

        public static void SetFileTime(FileStream stream, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Implementation.SetFileTime(stream, creationTime, lastAccessTime, lastWriteTime);
        }

        public static void SetAttributesAndFileTime(FileStream stream, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Implementation.SetAttributesAndFileTime(stream, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        public static FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share, FileFlags flags, FileAttributes attributes)
        {
            return Implementation.Open(path, mode, rights, share, flags, attributes);
        }

        public static FileStream Open(string path, FileMode mode, FileSystemRights rights, FileShare share)
        {
            return Open(path, mode, rights, share, FileFlags.None, FileAttributes.None);
        }

        public static void Move(string sourcePath, string destinationPath, MoveFileOptions options)
        {
            Implementation.Move(sourcePath, destinationPath, options);
        }

        public static void Move(FileStream stream, string destinationPath)
        {
            Implementation.Move(stream, destinationPath);
        }

        public static List<AlternateDataStreamInfo> GetAlternateDataStreamInfos(string path)
        {
            return Implementation.GetAlternateDataStreamInfos(path);
        }

        public static string ReadAllText(string path)
        {
            return System.IO.File.ReadAllText(path);
        }

        public static string[] ReadAllLines(string path)
        {
            return System.IO.File.ReadAllLines(path);
        }

        public static string[] ReadAllLines(string path, System.Text.Encoding encoding)
        {
            return System.IO.File.ReadAllLines(path, encoding);
        }

        public static void WriteAllText(string path, string contents)
        {
            System.IO.File.WriteAllText(path, contents);
        }

        public static void WriteAllBytes(string path, byte[] bytes)
        {
            System.IO.File.WriteAllBytes(path, bytes);
        }
    }
}
