using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// The file cache as the IO layers and the services use it, on FileCacheHelper: paths under a
    /// folder with caching enabled are answered from the cache, all others from the loader.
    /// </summary>
    public static class FileCache
    {
        public static bool IsGlobalCachingEnabled
        {
            get => FileCacheHelper.IsGlobalCachingEnabled;
            set => FileCacheHelper.IsGlobalCachingEnabled = value;
        }

        public static FileAttributes GetOrLoadAttributes(string path, Func<FileAttributes> load)
        {
            return FileCacheHelper.GetAttributes(path, load);
        }

        public static FileSystemEntryInfo GetOrLoadAttributes(string path, Func<FileSystemEntryInfo> load)
        {
            return FileCacheHelper.GetFileSystemEntryInfo(path, load);
        }

        public static FileSystemEntryInfo[] GetOrAddEntryInfos(string path, Func<FileSystemEntryInfo[]> load)
        {
            return FileCacheHelper.EnumerateFileSystemInformation(path, load);
        }

        /// <summary>
        /// A move or copy also drops what is cached at the new path (args.NewPath).
        /// </summary>
        public static void Invalidate(FileCacheItemInvalidatedReason reason, string path, bool isDirectory, FileCacheItemInvalidatedArgs args = null)
        {
            var paths = args?.NewPath == null ? new[] { path } : new[] { path, args.NewPath };
            FileCacheHelper.Invalidate(reason, isDirectory, paths);
        }

        public static void RegisterDelegate(IFileCacheDelegate @delegate)
        {
            FileCacheHelper.RegisterDelegate(@delegate);
        }

        public static void UnregisterDelegate(IFileCacheDelegate @delegate)
        {
            FileCacheHelper.UnregisterDelegate(@delegate);
        }

        public static void NotifyInvalidated()
        {
            FileCacheHelper.NotifyInvalidated();
        }
    }

    /// <summary>
    /// Further details of an invalidation; NewPath is the target of a move or copy.
    /// </summary>
    public class FileCacheItemInvalidatedArgs
    {
        public string NewPath { get; set; }
    }
}
