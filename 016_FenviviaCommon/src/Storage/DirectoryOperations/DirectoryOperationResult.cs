using System.Collections.Generic;

namespace Fenvivia.Common.Storage.DirectoryOperations
{
    public class DirectoryOperationResult
    {
        public bool Canceled;
        public List<StorageEntryInfo> SkippedFiles = new List<StorageEntryInfo>();
    }
}
