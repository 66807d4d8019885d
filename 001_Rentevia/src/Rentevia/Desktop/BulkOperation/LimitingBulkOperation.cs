/*
 * Runs a dry pass over the entries under the given virtual paths and decides which of them a later
 * run may process. It caps both the number of entries and their summed FileSize. Execute keeps
 * running totals and flags each entry that still fits by throwing RequiresFutureHandling.
 * BeforeFinished then points Enumerable at the flagged entries and builds the prompt text in
 * FutureHandlingMessage. If nothing was flagged, the result is cancelled; if no limit was hit and
 * no warning is needed, the flagged list is replaced with an empty one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.UI.WPF;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class LimitingBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        private readonly IList<string> _fullVirtualPaths;
        private readonly RecursiveEnumerableContext _context;
        private readonly IFileSystemService _fsService = BCApp.ServicesHolder.FileSystemService;
        /// <summary>
        /// Zero means no count limit, both in Execute and in BeforeFinished.
        /// </summary>
        private readonly uint _limitCount;
        /// <summary>
        /// Zero means no size limit; otherwise it caps the summed FileSize of the flagged entries.
        /// </summary>
        private readonly ulong _limitSize;
        private readonly WarningOption _warningOption;
        /// <summary>
        /// Running totals over every entry seen, including those past a limit, so after the pass
        /// they exceed a limit whenever the whole selection did.
        /// </summary>
        private uint _count;
        private ulong _size;
        /// <summary>
        /// Set by Execute when an entry within the limits would change its encryption state; None
        /// means no warning line is added in front of the message.
        /// </summary>
        private WarningOption _finalWarningOption;

        public LimitingBulkOperation(IList<string> fullVirtualPaths, RecursiveEnumerableContext context, uint limitCount, ulong limitSize, WarningOption warningOption = WarningOption.None) : base(null)
        {
            _fullVirtualPaths = fullVirtualPaths;
            _context = context;
            _limitCount = limitCount;
            _limitSize = limitSize;
            _count = 0;
            _size = 0;
            _warningOption = warningOption;
            _finalWarningOption = WarningOption.None;
        }

        /// <summary>
        /// FutureHandlingMessage starts empty and only BeforeFinished fills it; if it is still
        /// empty at the end, no prompt is needed.
        /// </summary>
        private readonly BulkOperationUIOptions _options = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_AnalyzeSelectedFilesX,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = false,
            FutureHandlingMessage = string.Empty
        };

        public enum WarningOption
        {
            WillEncrypt,
            WillDecrypt,
            None
        }

        public override BulkOperationUIOptions UIOptions => _options;

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, _fullVirtualPaths, _context, progress, cancellationToken);
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            // Totals only grow, so once the size cap is passed no later entry is flagged. For
            // example, with limit 100 and sizes 40, 50, 30, 5 the totals are 40, 90, 120, 125, and
            // only the first two are flagged. With a count limit of 3 and five entries, the first
            // three are flagged.
            _size += (ulong) item.FileSize;
            _count++;
            if ((_count <= _limitCount || _limitCount == 0) && (_size <= _limitSize || _limitSize == 0))
            {
                item.RootItem = null;

                // Only one of these two checks can match, because _warningOption holds a single
                // value; one matching entry is enough to raise the warning.
                if (_warningOption == WarningOption.WillDecrypt && _fsService.IsEncryptedItem(item.Id))
                {
                    _finalWarningOption = WarningOption.WillDecrypt;
                }

                if (_warningOption == WarningOption.WillEncrypt && !_fsService.IsEncryptedItem(item.Id))
                {
                    _finalWarningOption = WarningOption.WillEncrypt;
                }

                // Throwing is how an entry that fits is flagged for the follow-up run instead of
                // being handled here.
                throw new RequiresFutureHandling();
            }
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            // From here on, the operation enumerates only the flagged entries.
            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling);

            if (Enumerable.Count == 0)
            {
                // Nothing was flagged: if the first entry alone was over the size limit, report
                // that limit; otherwise there was simply nothing to process.
                if (_size > _limitSize)
                {
                    result.CancellationMessage = string.Format(SecStrings.MSG_ThisOperationIsLimitedToX, StringUtils.GetHumanReadableFileSizeString(_limitSize));
                }
                else
                {
                    result.CancellationMessage = SecStrings.DESC_NoItemsToProcess;
                }

                result.Canceled = true;
                return;
            }

            if (_count > _limitCount && _limitCount > 0)
            {
                var elementsFound = result.ItemsRequiringFutureHandling.Aggregate(string.Empty, (x, y) => x + Environment.NewLine + y.Id);
                UIOptions.FutureHandlingMessage = string.Format(SecStrings.MSG_ThisOperationIsLimitedToXElementsProceedWithY, _limitCount, elementsFound);
            }

            // Checked after the count limit, so when both limits were exceeded the size message
            // replaces the count message.
            if (_size > _limitSize && _limitSize > 0)
            {
                var elementsFound = result.ItemsRequiringFutureHandling.Aggregate(string.Empty, (x, y) => x + Environment.NewLine + y.Id);
                UIOptions.FutureHandlingMessage = string.Format(SecStrings.MSG_ThisOperationIsLimitedToXProceedWithY, StringUtils.GetHumanReadableFileSizeString(_limitSize), elementsFound);
            }

            // The warning goes in front of any limit message, or stands alone when no limit was
            // hit.
            if (_finalWarningOption == WarningOption.WillDecrypt)
            {
                UIOptions.FutureHandlingMessage = SecStrings.MSG_WarningAllSelectedItemsWillBeDecrypted + Environment.NewLine + UIOptions.FutureHandlingMessage;
            } else if (_finalWarningOption == WarningOption.WillEncrypt)
            {
                UIOptions.FutureHandlingMessage = SecStrings.MSG_WarningAllSelectedItemsWillBeEncrypted + Environment.NewLine + UIOptions.FutureHandlingMessage;
            }

            if (UIOptions.FutureHandlingMessage == string.Empty)
            {
                // No limit was hit and no warning applies, so there is nothing to ask the user.
                // This is a new list, so the list Enumerable was built from is not cleared.
                result.ItemsRequiringFutureHandling = new List<StorageEntryInfoWithRootItem>();
            }
        }
    }
}
