/*
 * Scans every file under the given root paths and flags encrypted files whose header-reported
 * length is not a multiple of 4096, so they can be updated in a later step. CreateEnumerable walks
 * the roots as a top-down snapshot, and Execute checks one item at a time. Execute flags a file by
 * throwing RequiresFutureHandling. BeforeFinished then logs the flagged ids and replaces
 * Enumerable with just those items, so a following pass visits only them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core.Annotations;
using Rentevia.Encryption;
using Rentevia.Encryption.Headers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class CheckFileFormatBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        private readonly IList<string> _physicalRootPaths;
        private readonly RecursiveEnumerableContext _context;

        /// <summary>
        /// This pass only reads files, so no modify warning is shown; the future-handling title and
        /// message describe the update offered for flagged files.
        /// </summary>
        private readonly BulkOperationUIOptions _uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_CheckingFileFormatOfX,
            FutureHandlingMessage = SecStrings.MSG_WeFoundXFilesWithOutdatedFileFormatContinuetoUpdateFiles,
            FutureHandlingTitle = SecStrings.LAB_UpdateFileFormat,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = true
        };

        public CheckFileFormatBulkOperation(IList<string> physicalRootPaths, RecursiveEnumerableContext context) : base(null)
        {
            _physicalRootPaths = physicalRootPaths;
            _context = context;
        }

        [NotNull]
        public override BulkOperationUIOptions UIOptions => _uiOptions;

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts,
            CancellationToken cancellationToken)
        {
            // Directories carry no header, so only files go on to the length check.
            if (item.IsDirectory)
            {
                return;
            }
            var physicalPath = item.Id;
            // Unencrypted files have no header to inspect and are never flagged.
            if (!EncryptionService.IsEncryptedFile(physicalPath))
            {
                return;
            }

            // The file is opened with read rights and FileShare.Read, so other readers can keep it
            // open; the using block disposes the stream even when the flagging exception is thrown
            // inside it.
            using (var physicalStream = File.Open(physicalPath, FileMode.Open, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.Read, FileFlags.None, default(FileAttributes)))
            {
                var header = Header.Get(physicalPath, physicalStream, true);
                var physicalSize = header.GetLength();
                // Masking with 4095 keeps the remainder modulo 4096: a length of 8192 gives 0 and
                // is left alone, while 8200 gives 8 and is flagged.
                var needsUpdate = (physicalSize & 4095) != 0L;
                if (needsUpdate)
                {
                    // Throwing, rather than returning, is what flags this file for the update
                    // step.
                    throw new RequiresFutureHandling();
                }
            }
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            var enumerable = new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, _physicalRootPaths, _context, progress, cancellationToken);
            return enumerable;
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            if (CollectionChecks.jt<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling))
            {
                result.ProcessLog.AppendLine(ResourceStrings.Lookup(-1056247924));
                // Writes the flagged physical paths one per line below the heading line.
                result.ProcessLog.AppendLine(string.Join(Environment.NewLine, result.ItemsRequiringFutureHandling.Select(x => x.Id)));
            }
            // Replaces the enumerable so that a following run works only on the flagged files.
            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling);
        }
    }
}
