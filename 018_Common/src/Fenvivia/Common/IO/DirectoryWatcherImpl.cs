using System.IO;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Watches a directory tree with the framework's file system watcher. Changes the program made
    /// itself were registered beforehand as expected events and are not reported again; an
    /// overflow of the watcher's buffer is reported as a change of everything (All).
    /// </summary>
    public class DirectoryWatcherImpl : AbstractDirectoryWatcher
    {
        private readonly FileSystemWatcher _watcher;

        public DirectoryWatcherImpl(string path) : base(path)
        {
            _watcher = new FileSystemWatcher(path)
            {
                IncludeSubdirectories = true,
                NotifyFilter = NotifyFilters.FileName | NotifyFilters.DirectoryName | NotifyFilters.Attributes | NotifyFilters.Size | NotifyFilters.LastWrite | NotifyFilters.CreationTime
            };
            _watcher.Created += (sender, e) => Report(FileSystemItemChangedType.Created, e.FullPath);
            _watcher.Deleted += (sender, e) => Report(FileSystemItemChangedType.Deleted, e.FullPath);
            _watcher.Changed += (sender, e) => Report(FileSystemItemChangedType.Changed, e.FullPath);
            _watcher.Renamed += (sender, e) =>
            {
                Report(FileSystemItemChangedType.Renamed, e.OldFullPath);
                Report(FileSystemItemChangedType.Renamed, e.FullPath);
            };
            _watcher.Error += (sender, e) => OnItemChanged(new FileSystemItemChangedEventArgs(FileSystemItemChangedType.All, path, true));
            _watcher.EnableRaisingEvents = true;
        }

        private void Report(FileSystemItemChangedType type, string fullPath)
        {
            if (DirectoryWatcherExpectedEventsHelper.IsExpectedEventForPath(fullPath, 0))
            {
                return;
            }

            // A deleted or moved-away item can no longer tell whether it was a directory.
            bool? isDirectory = System.IO.Directory.Exists(fullPath) ? true : System.IO.File.Exists(fullPath) ? false : (bool?) null;
            OnItemChanged(new FileSystemItemChangedEventArgs(type, fullPath, isDirectory));
        }
    }
}
