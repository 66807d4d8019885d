/*
 * Carries the entry that failed, its exception and an optional process name to error handlers. The
 * writable Handling field holds the chosen response.
 */
using System;

namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public class DirectoryOperationErrorArgs : EventArgs
    {
        public readonly Exception Exception;
        public string ProcessName;
        public readonly StorageEntryInfo StorageEntry;
        /// <summary>
        /// Stays Retry unless a handler sets it, because Retry is the enum's first value and
        /// therefore its default.
        /// </summary>
        public DirectoryOperationErrorHandling Handling;

        public DirectoryOperationErrorArgs(StorageEntryInfo entry, Exception exception)
        {
            StorageEntry = entry;
            Exception = exception;
        }

        public DirectoryOperationErrorArgs(StorageEntryInfo entry, Exception exception, string processName)
        {
            StorageEntry = entry;
            Exception = exception;
            ProcessName = processName;
        }
    }
}
