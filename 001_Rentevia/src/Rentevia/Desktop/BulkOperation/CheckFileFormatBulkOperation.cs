/*
 * Looks for encrypted files whose header length does not fit the expected block size. It walks the
 * physical roots top-down, skips directories and non-encrypted files, and opens each remaining
 * file for reading to read its header. A mismatch throws RequiresFutureHandling, which puts the
 * file into the result's future-handling list. BeforeFinished logs the flagged file ids and then
 * replaces Enumerable with those items, so the operation's enumerable then holds only the files
 * that were flagged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rentevia.Assets.Strings;
using Rentevia.Encryption;
using Rentevia.Encryption.Headers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class CheckFileFormatBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        private readonly IList<string> physicalRootPaths;
        private readonly RecursiveEnumerableContext context;
        private readonly BulkOperationUIOptions uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_CheckingFileFormatOfX,
            FutureHandlingMessage = SecStrings.MSG_WeFoundXFilesWithOutdatedFileFormatContinuetoUpdateFiles,
            FutureHandlingTitle = SecStrings.LAB_UpdateFileFormat,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = true
        };

        public override BulkOperationUIOptions UIOptions { get { return uiOptions; } }

        public CheckFileFormatBulkOperation(IList<string> physicalRootPaths, RecursiveEnumerableContext context) : base(null)
        {
            this.physicalRootPaths = physicalRootPaths;
            this.context = context;
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            if (item.IsDirectory)
                return;

            var id = item.Id;

            // skip any non encrypted items (if we are in an non-encrypted folder)
            if (!EncryptionService.IsEncryptedFile(id)) return;

            // Opened with read access and read sharing, and disposed of by the using block once
            // the header has been checked.
            using (var filestream = File.Open(id, FileMode.Open, FileSystemRights.Read, FileShare.Read, FileFlags.None, FileAttributes.None))
            {
                // The header length has to be a whole multiple of Header.MinHeaderLength. A header
                // three times that length passes, but one two and a half times that length throws.
                if (Header.Get(id, filestream, true).GetLength() % Header.MinHeaderLength != 0)
                {
                    // This exception marks the item for future handling. BeforeFinished then finds
                    // the item in result.ItemsRequiringFutureHandling.
                    throw new RequiresFutureHandling();
                }
            }

        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>((LocalStorageOperator)null, physicalRootPaths, context, progress, cancellationToken);
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            // The heading and the id list are logged only when at least one file was flagged.
            if (result.ItemsRequiringFutureHandling.Any())
            {
                result.ProcessLog.AppendLine(df.aof(1695649815));
                result.ProcessLog.AppendLine(string.Join(Environment.NewLine, result.ItemsRequiringFutureHandling.Select(file => file.Id)));
            }
            // This runs even when nothing was flagged, and in that case Enumerable is left with no
            // items.
            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling);
        }
    }
}
