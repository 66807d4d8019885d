using System;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public partial class ResolveFileHidingBulkOperation
    {
        /// <summary>
        /// The renaming never enumerates on its own: in the chain it takes over the conflicts the
        /// check before it found.
        /// </summary>
        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItemAndConflictInfo> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress, CancellationToken cancellationToken)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Finds the items under the given folders whose names hide one another on the drive, then
        /// renames them. The check hands the conflicts it found to the renaming step.
        /// </summary>
        public static ChainedBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>> CreateChainedOperation(string currentVirtualPath, List<string> physicalPaths, RecursiveEnumerableContext context)
        {
            var checkOperation = new CheckFileHidingBulkOperation(physicalPaths, context ?? new RecursiveEnumerableContext());
            var resolveOperation = new ResolveFileHidingBulkOperation(physicalPaths);
            return new ChainedBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>(
                new List<AbstractBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>> { checkOperation, resolveOperation },
                new BulkOperationUIOptions
                {
                    DisplayModifyWarning = true,
                    DisplaySyncWarningOnSuccess = true
                }, true, false);
        }
    }
}
