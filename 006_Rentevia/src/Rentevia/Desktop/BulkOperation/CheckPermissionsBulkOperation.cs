/*
 * Walks a single root top-down and flags encrypted items whose permission id list is neither
 * exactly the current user's own key holder nor the full key holder list in its given order. The
 * constructor derives both reference lists from the passed key holders. Execute flags an item by
 * throwing RequiresFutureHandling. BeforeFinished logs the flagged ids and replaces Enumerable
 * with those items for a following run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Encryption;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class CheckPermissionsBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        private readonly RenteviaDesktopApp _rentevia;
        private readonly string _rootItemFullPath;
        /// <summary>
        /// Holds the ids of all passed key holders in list order; SequenceEqual below makes that
        /// order part of the match.
        /// </summary>
        [NotNull] private readonly List<string> _missingKeyHolderIds;
        /// <summary>
        /// Stays null when GetSingleKeyHolder finds no key holder for the current user, because the
        /// ?. then yields null.
        /// </summary>
        [CanBeNull] private readonly string _ownKeyHolderId;

        private readonly BulkOperationUIOptions _uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_CheckingPermissionsOfX,
            FutureHandlingMessage = SecStrings.MSG_WeFoundXInconsistenciesContinueToFix,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = true
        };

        public CheckPermissionsBulkOperation(string rootItemFullPath, RenteviaDesktopApp rentevia, [NotNull] List<IKeyHolder> keyHolders) : base(null)
        {
            _rootItemFullPath = rootItemFullPath;
            _rentevia = rentevia;
            _missingKeyHolderIds = keyHolders.Select(_ => _.Id).ToList();
            _ownKeyHolderId = EncryptionService.Instance.GetSingleKeyHolder(_rentevia.LegacyCore.CurrentUser, keyHolders)?.Id;
        }

        [NotNull]
        public override BulkOperationUIOptions UIOptions => _uiOptions;

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            // Each enumeration gets a fresh context and covers only the single root path.
            var enumerableContext = new RecursiveEnumerableContext();
            var enumerable = new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, new List<string> { _rootItemFullPath }, enumerableContext, progress, cancellationToken);
            return enumerable;
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            // Unencrypted items carry no permissions and are never flagged.
            if (!_rentevia.FileSystemService.IsEncryptedItem(item.Id))
            {
                return;
            }
            if (item.IsRootItem)
            {
                //one can always leave a share
                if (_ownKeyHolderId == null)
                {
                    // A root with no own key holder is flagged at once; with one, the root goes
                    // through the same checks as any other item.
                    throw new RequiresFutureHandling();
                }
            }
            //Missing key handling
            var permissionIds = _rentevia.FileSystemService.GetPermissionIds(item.Id, false).Keys.ToList();
            // With own id "k1", permissions ["k1"] are accepted; ["k1", "k2"] fall through to the
            // next check.
            if (_ownKeyHolderId != null && permissionIds.SequenceEqual(new List<string> { _ownKeyHolderId }))
            {
                return;
            }
            // For key holders "k1" and "k2", ["k1", "k2"] are accepted but ["k2", "k1"] are
            // flagged, since SequenceEqual compares item by item.
            if (permissionIds.SequenceEqual(_missingKeyHolderIds))
            {
                return;
            }
            //despite of ownKeyHolderId
            throw new RequiresFutureHandling();
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            if (CollectionChecks.jt<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling))
            {
                result.ProcessLog.AppendLine(ResourceStrings.Lookup(-1056247843));
                // Writes the flagged physical paths one per line below the heading line.
                result.ProcessLog.AppendLine(string.Join(Environment.NewLine, result.ItemsRequiringFutureHandling.Select(x => x.Id)));
            }
            // A following run over Enumerable visits only the flagged items.
            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling);
        }
    }
}
