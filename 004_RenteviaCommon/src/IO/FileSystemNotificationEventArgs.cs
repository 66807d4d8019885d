using System;
using System.Collections.Generic;

namespace Rentevia.Common.IO
{
    /// <summary>
    /// A notice of the virtual file system for the user: what happened (Key), how serious it is
    /// (Level) and the values the message names (Parameters).
    /// </summary>
    public class FileSystemNotificationEventArgs : EventArgs
    {
        public FileSystemNotificationEventArgs(FileSystemNotificationKey key, FileSystemNotificationLevel level, Dictionary<FileSystemNotificationParameter, string> parameters = null)
        {
            Key = key;
            Level = level;
            Parameters = parameters ?? new Dictionary<FileSystemNotificationParameter, string>();
        }

        public FileSystemNotificationKey Key { get; }

        public FileSystemNotificationLevel Level { get; }

        public Dictionary<FileSystemNotificationParameter, string> Parameters { get; }
    }
}
