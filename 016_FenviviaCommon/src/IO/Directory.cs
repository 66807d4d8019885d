using System;
using System.Linq;
using System.Threading.Tasks;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Static facade over IDirectory. Implementation is set at program start (ImplementationConfig,
    /// or the console client's Main) before any member is called.
    /// </summary>
    public static class Directory
    {
        public static IDirectory Implementation { get; set; }

        public static bool Exists(string path)
        {
            return Implementation.Exists(path);
        }

        public static void Create(string path)
        {
            Implementation.Create(path);
        }

        public static void CreateIfNotExists(string path)
        {
            if (!Exists(path))
            {
                Create(path);
            }
        }

        public static void Delete(string path, bool recursive, bool ignoreReadOnly)
        {
            Implementation.Delete(path, recursive, ignoreReadOnly);
        }

        public static void DeleteIfExists(string path, bool recursive, bool force)
        {
            if (Exists(path))
            {
                Delete(path, recursive, force);
            }
        }

        public static void SetAttributes(string path, FileAttributes attributes)
        {
            Implementation.SetAttributes(path, attributes);
        }

        public static bool CanOpen(string path, FileSystemRights rights, FileShare share)
        {
            return Implementation.CanOpen(path, rights, share);
        }

        /// <summary>
        /// Gives false when the check takes longer than timeoutMilliseconds, e.g. on a network
        /// share that does not answer. The check itself goes on in the background.
        /// </summary>
        public static bool CanOpen(string path, FileSystemRights rights, FileShare share, int timeoutMilliseconds)
        {
            var task = Task.Run(() => CanOpen(path, rights, share));
            return task.Wait(timeoutMilliseconds) && task.Result;
        }

        public static void SetFileTime(string path, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Implementation.SetFileTime(path, creationTime, lastAccessTime, lastWriteTime);
        }

        public static void SetAttributesAndFileTime(string path, FileAttributes attributes, DateTime creationTime, DateTime lastAccessTime, DateTime lastWriteTime)
        {
            Implementation.SetAttributesAndFileTime(path, attributes, creationTime, lastAccessTime, lastWriteTime);
        }

        public static string GetSpecialDirectory(SpecialFolder folder)
        {
            return Implementation.GetSpecialDirectory(folder);
        }

        public static FileSystemEntryInfo[] GetFileSystemEntryInfos(string path)
        {
            return Implementation.GetFileSystemEntryInfos(path);
        }

        /// <summary>
        /// Lists one folder, or with recursive also everything below it.
        /// </summary>
        public static FileSystemEntryInfo[] GetFileSystemEntryInfos(string path, bool recursive)
        {
            var entries = GetFileSystemEntryInfos(path);
            return recursive
                ? entries.Concat(entries.Where(entry => entry.IsDirectory).SelectMany(entry => GetFileSystemEntryInfos(entry.FullPath, true))).ToArray()
                : entries;
        }

        public static void Move(string sourcePath, string destinationPath)
        {
            Implementation.Move(sourcePath, destinationPath);
        }

        /// <summary>
        /// Copies a folder with everything below it; a name that already stands at the target fails.
        /// </summary>
        public static void Copy(string sourcePath, string destinationPath)
        {
            Create(destinationPath);
            foreach (var entry in GetFileSystemEntryInfos(sourcePath))
            {
                var target = System.IO.Path.Combine(destinationPath, entry.FileName);
                if (entry.IsDirectory)
                    Copy(entry.FullPath, target);
                else
                    File.Copy(entry.FullPath, target, CopyOptions.FailIfExists, true);
            }
        }
    }
}
