using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Watches one directory tree and reports each change through ItemChanged.
    /// </summary>
    public abstract class AbstractDirectoryWatcher
    {
        public event EventHandler<FileSystemItemChangedEventArgs> ItemChanged;

        protected AbstractDirectoryWatcher(string path)
        {
            Path = path;
        }

        public string Path { get; }

        protected void OnItemChanged(FileSystemItemChangedEventArgs args)
        {
            ItemChanged?.Invoke(this, args);
        }
    }

    /// <summary>
    /// Hands out the watcher for a directory.
    /// </summary>
    public abstract class AbstractDirectoryWatcherFactory
    {
        public abstract AbstractDirectoryWatcher GetOrCreateDirectoryWatcher(string path);
    }

    /// <summary>
    /// Static facade; Implementation is set at program start.
    /// </summary>
    public static class DirectoryWatcherFactory
    {
        public static AbstractDirectoryWatcherFactory Implementation { get; set; }

        public static AbstractDirectoryWatcher GetOrCreateDirectoryWatcher(string path)
        {
            return Implementation.GetOrCreateDirectoryWatcher(path);
        }
    }
}
