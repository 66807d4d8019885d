using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// A change seen by a directory watcher. IsDirectory is null when the watcher cannot tell, e.g.
    /// for an item that was deleted.
    /// </summary>
    public class FileSystemItemChangedEventArgs : EventArgs
    {
        public FileSystemItemChangedEventArgs(FileSystemItemChangedType type, string physicalPath, bool? isDirectory)
        {
            Type = type;
            PhysicalPath = physicalPath;
            IsDirectory = isDirectory;
        }

        public FileSystemItemChangedType Type { get; }

        public string PhysicalPath { get; }

        public bool? IsDirectory { get; }
    }
}
