/*
 * Upgrades encrypted files to the latest file-format version as one step in a check, repair and
 * recheck sequence. CreateChainedOperation chains a check operation over the physical roots with a
 * repair operation whose Execute rewrites each encrypted file through a failsafe modify helper.
 * When the chain finishes, a new check runs on the same context with a fresh hidden-files filter.
 * Its outcome is reported by raising the repair operation's Finished event under the
 * representative virtual path.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Annotations;
using Rentevia.Core.IO;
using Rentevia.Desktop.BulkOperation.BulkEnumerables;
using Rentevia.Desktop.Core.Mapping.Converter;
using Rentevia.Encryption;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System;
using System.Text;
using Rentevia.Assets;
using Rentevia.Core.BulkOperation.Helper;
using Rentevia.Desktop.Core.Exceptions;
using Fenvivia.Common.Net;
using BulkOperationException = Rentevia.Core.Exceptions.BulkOperationException;
using FailsafeModifyFileException = Rentevia.Core.Exceptions.FailsafeModifyFileException;

namespace Rentevia.Desktop.BulkOperation {
    public class RepairFileFormatBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>> {

        readonly BulkOperationUIOptions uiOptions = new BulkOperationUIOptions {
            ProgressDescription = Strings.SecStrings.BUSY_UpdatingX,
            FutureHandlingMessage = Strings.SecStrings.MSG_WeFoundXFilesWithOutdatedFileFormatContinuetoUpdateFiles,
            FutureHandlingTitle = Strings.SecStrings.LAB_UpdateFileFormat,
            DisplayModifyWarning = true,
            DisplaySyncWarningOnSuccess = true
        };

        /// <summary>
        /// Private and passes null to the base, so instances come only from CreateChainedOperation.
        /// </summary>
        RepairFileFormatBulkOperation() : base(null) {
        }

        [NotNull]
        public override BulkOperationUIOptions UIOptions {
            get {
                return uiOptions;
            }
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken) {
            var filePath = item.Id;
            // Directories and files that are not encrypted are left untouched and return without
            // error.
            if (!EncryptionService.IsEncryptedFile(filePath) || item.IsDirectory) {
                return;
            }
            // The helper's two callback arguments go to UpdateFileToLatestVersion together with
            // the public key of the item's key pair, and the cancellation token goes to the
            // helper.
            FileModificationHelper.FailsafeModifyFile(filePath, (f, z) => FileFormatVersion.UpdateFileToLatestVersion(f, z, item.KeyPair.PublicKey), null, cancellationToken);
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken) {
            // This operation cannot enumerate items itself; inside the chain it runs after the
            // check operation.
            throw new NotSupportedException();
        }

        [NotNull]
        public static AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>> CreateChainedOperation(string representativeVirtualPath, List<string> physicalRootPaths, RecursiveEnumerableContext context) {
            var checkOperation = new CheckFileFormatBulkOperation(physicalRootPaths, context);
            var repairOperation = new RepairFileFormatBulkOperation();
            // The order in the list sets the order of the steps: check first, then repair.
            var chainedOperation = new ChainedBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>(new List<AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>> { checkOperation, repairOperation }, new BulkOperationUIOptions {
                DisplaySyncWarningOnSuccess = true,
                DisplayModifyWarning = true
            }, true, true);
            chainedOperation.Finished += (o, args) => {
                // maybe the user was hiding files before, we need to append the filter context for check again
                var lastHiddenFilesFilters = context.Filters.OfType<ExcludeHiddenFilesFilter>().ToList();
                lastHiddenFilesFilters.ForEach(y => context.Filters.Remove(y));
                context.Filters.Add(new ExcludeHiddenFilesFilter());

                // The recheck shares the same context object, so it uses the filter list just
                // rebuilt above.
                var recheckOperation = new CheckFileFormatBulkOperation(physicalRootPaths, context);
                recheckOperation.Finished += (s, e) => {
                    Exception exception = null;
                    // Errors take precedence over cancellation: if both occur, the exception wraps
                    // every error's exception. If neither occurs, exception stays null.
                    if (e.Cancelled || e.Errors.Any()) {
                        if (e.Errors.Any()) {
                            exception = new BulkOperationException(e.Errors.Select(y => y.Exception).ToList());
                        }
                        else {
                            exception = new OperationCanceledException("User cancelled operation");
                        }
                    }
                    // The recheck's item count and cancel flag are reported as the repair
                    // operation's result.
                    repairOperation.RaiseFinished(representativeVirtualPath, e.ItemCount, e.Cancelled, exception);
                };

                lastHiddenFilesFilters.ForEach(y => context.Filters.Remove(y));
                // The recheck is started without being awaited, so this handler returns at once
                // and the result arrives only through the recheck's Finished handler above.
                recheckOperation.Run().ConfigureAwait(false);
            };

            return chainedOperation;
        }
    }
}
