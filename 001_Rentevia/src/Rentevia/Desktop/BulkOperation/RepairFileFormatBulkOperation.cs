/*
 * Brings encrypted files up to the current file format as a bulk operation. The user confirms the
 * update of the files found, and is warned about modification and sync.
 */
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Encryption;
using Rentevia.UI.WPF;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Text;
using System.Threading;
using static Rentevia.Core.IO.FileModificationHelper;

namespace Rentevia.Desktop.BulkOperation
{
    public partial class RepairFileFormatBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        /// <summary>
        /// The confirmation title and text are fixed here, unlike operations that build
        /// FutureHandlingMessage at run time.
        /// </summary>
        private readonly BulkOperationUIOptions _options = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_UpdatingX,
            FutureHandlingMessage = SecStrings.MSG_WeFoundXFilesWithOutdatedFileFormatContinuetoUpdateFiles,
            FutureHandlingTitle = SecStrings.LAB_UpdateFileFormat,
            DisplayModifyWarning = true,
            DisplaySyncWarningOnSuccess = true
        };

        // constructor
        private RepairFileFormatBulkOperation() : base(null)
        {

        }

        // properties
        public override BulkOperationUIOptions UIOptions => _options;

        // methods
        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            var path = item.Id;
            // Directories, and files that EncryptionService does not report as encrypted, are
            // passed over without error.
            if (EncryptionService.IsEncryptedFile(path) && !item.IsDirectory)
            {
                // The rewrite goes through FailsafeModifyFile, whose callback receives the file
                // and a temporary target and hands them to RepairContent with the path; the
                // cancellation token is passed on.
                FailsafeModifyFile(path, (file, tmp) => RepairContent(path, file, tmp), null, cancellationToken);
            }
        }
    }
}
