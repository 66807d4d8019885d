/*
 * Pairs the walk's root entry with the entry being processed, so that a target path can be derived
 * relative to the root.
 */
namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public class DirectoryOperationExecuteArgs
    {
        public readonly StorageEntryInfo RootDirectoryId;
        public readonly StorageEntryInfo StorageInfo;

        public DirectoryOperationExecuteArgs(StorageEntryInfo rootDirectoryId, StorageEntryInfo storageInfo)
        {
            StorageInfo = storageInfo;
            RootDirectoryId = rootDirectoryId;
        }
    }
}
