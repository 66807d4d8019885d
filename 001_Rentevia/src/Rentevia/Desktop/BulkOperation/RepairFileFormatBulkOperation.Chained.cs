using System;
using System.Collections.Generic;
using System.Threading;
using Rentevia.Encryption.Headers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public partial class RepairFileFormatBulkOperation
    {
        /// <summary>
        /// The repair never enumerates on its own: in the chain it takes over the files the check
        /// before it flagged.
        /// </summary>
        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Checks the file format under the given folders, then updates the files whose header is
        /// not a whole number of blocks. The representative path names the run for the user.
        /// </summary>
        public static ChainedBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>> CreateChainedOperation(string representativeVirtualPath, List<string> physicalRootPaths, RecursiveEnumerableContext context)
        {
            var checkOperation = new CheckFileFormatBulkOperation(physicalRootPaths, context ?? new RecursiveEnumerableContext());
            var repairOperation = new RepairFileFormatBulkOperation();
            return new ChainedBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>(
                new List<AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>> { checkOperation, repairOperation },
                new BulkOperationUIOptions
                {
                    DisplaySyncWarningOnSuccess = true,
                    DisplayModifyWarning = true
                }, true, true);
        }

        /// <summary>
        /// Writes the file's header again, padded to a whole number of blocks, into the new file;
        /// the encrypted data after the old header is then copied behind it unchanged.
        /// </summary>
        private static Tuple<long, long> RepairContent(string path, FileStream file, FileStream tmp)
        {
            var header = Header.Get(path, file, true);
            var oldHeaderLength = header.GetLength();
            tmp.Seek(0, System.IO.SeekOrigin.Begin);
            header.Repair(tmp);
            return Tuple.Create((long)oldHeaderLength, tmp.Position);
        }
    }
}
