namespace Fenvivia.Common.Storage.DirectoryOperations
{
    /// <summary>
    /// Progress of a directory operation: while preparing only the phase is set.
    /// </summary>
    public class DirectoryOperationProgress
    {
        public DirectoryOperationPhase Phase;
        public long CurrentFileCount;
        public long TotalFileCount;
        public StorageEntryInfo StorageEntry;
    }
}
