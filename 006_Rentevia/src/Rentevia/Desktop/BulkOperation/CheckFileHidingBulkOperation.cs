/*
 * Finds entries in the same physical directory whose physical names map to the same virtual file
 * name, so that one of them hides the others. Each Execute call resolves an item's virtual path
 * and groups it into _conflictingItems by physical directory and virtual name. The first item seen
 * at a location becomes the group entry, and later ones go into its ConflictedItems. Because this
 * list is shared across calls, BeforeFinished must run after every Execute; it keeps groups with
 * extras, sorts them, logs them and makes them the items to handle next. Run stores the progress
 * sink that Report forwards to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core.Annotations;
using Rentevia.FileSystem;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class CheckFileHidingBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>
    {
        /// <summary>
        /// One entry per pair of physical directory and virtual name, filled during Execute and
        /// read in BeforeFinished.
        /// </summary>
        private readonly List<StorageEntryInfoWithRootItemAndConflictInfo> _conflictingItems;
        private readonly RenteviaDesktopApp _rentevia;
        private readonly IList<string> _rootItemFullPaths;
        /// <summary>
        /// Set by Run; Report relies on it, so Run must have been called with a progress sink
        /// before Report is used.
        /// </summary>
        private IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> _progress;
        private readonly RecursiveEnumerableContext _enumerableContext;

        private readonly BulkOperationUIOptions _uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_CheckingIfXHidesOtherItems,
            FutureHandlingMessage = SecStrings.MSG_FoundXItemsHidingOtherItemsContinueToRenameAccordingToSceme,
            FutureHandlingTitle = SecStrings.LAB_ResolveNameConflicts,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = true
        };

        public CheckFileHidingBulkOperation(IList<string> rootItemFullPaths, RenteviaDesktopApp rentevia,
                                            RecursiveEnumerableContext enumerableContext, CancellationTokenSource cancellationTokenSource = null)
            : base(cancellationTokenSource)
        {
            _enumerableContext = enumerableContext;
            _rootItemFullPaths = rootItemFullPaths;
            _rentevia = rentevia;
            _conflictingItems = new List<StorageEntryInfoWithRootItemAndConflictInfo>();
        }

        [NotNull]
        public override BulkOperationUIOptions UIOptions => _uiOptions;

        protected override void Execute(StorageEntryInfoWithRootItemAndConflictInfo item, IProgress<AtomicProgress> progress, StringBuilder processLog,
                                        int retryAttempts, CancellationToken cancellationToken)
        {
            // Maps the physical path in item.Id to the path shown to the user, whose last segment
            // is the name compared below.
            var virtualFilePath = _rentevia.FileSystemService.GetVirtualPath(item.Id);

            var virtualFilename = Path.GetFileName(virtualFilePath);
            var physicalDirPath = Path.GetDirectoryName(item.Id);
            item.VirtualFilenameWithExtenison = virtualFilename;
            item.VirtualFilePath = virtualFilePath;
            item.PhysicalDirPath = physicalDirPath;

            // Both strings are compared ordinally and case-sensitively, so virtual names "a.txt"
            // and "A.txt" in one directory form two groups and do not count as a conflict.
            var locationFoundItem = _conflictingItems.FirstOrDefault(x => string.Equals(x.PhysicalDirPath, physicalDirPath) &&
                                                          string.Equals(x.VirtualFilenameWithExtenison, virtualFilename, StringComparison.Ordinal));
            if (locationFoundItem == null)
            {
                // The first item at a location becomes the group entry; the virtual fields are set
                // again on the new object so the group can be matched and sorted later.
                _conflictingItems.Add(new StorageEntryInfoWithRootItemAndConflictInfo(item)
                {
                    VirtualFilenameWithExtenison = virtualFilename,
                    PhysicalDirPath = physicalDirPath,
                    VirtualFilePath = virtualFilePath
                });
            }
            else if (!locationFoundItem.ConflictedItems.Contains(item))
            {
                // Each later item at the same location is recorded once as hidden; one that is
                // already in the list is skipped.
                locationFoundItem.ConflictedItems.Add(item);
            }
        }

        public override BulkOperationResult<StorageEntryInfoWithRootItemAndConflictInfo> Run(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress = null)
        {
            _progress = progress;
            var result = base.Run(progress);
            return result;
        }

        public void Report(BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo> value)
        {
            // Copies item counts into the atomic counts so the progress reported through Report
            // counts items.
            value.CurrentAtomicOperationsCount = value.CurrentItemCount;
            value.TotalAtomicOperationsCount = value.TotalItemCount;
            _progress.Report(value);
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItemAndConflictInfo> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress, CancellationToken cancellationToken)
        {
            var enumerable = new BottomUpFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItemAndConflictInfo>(null, _rootItemFullPaths, _enumerableContext, progress, cancellationToken);
            return enumerable;
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItemAndConflictInfo> result)
        {
            // Groups without hidden items are dropped here, so only real conflicts become items to
            // handle.
            var conflictingItems = GetConflictingItems();
            result.ItemsRequiringFutureHandling = conflictingItems;
            // After the heading and a blank line, each group writes its virtual path, then the
            // kept entry's physical id and each hidden id, followed by a blank line.
            result.ProcessLog.AppendLine(ResourceStrings.Lookup(-1056247882));
            result.ProcessLog.AppendLine();
            foreach (var conflictingItem in conflictingItems)
            {
                result.ProcessLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056248200), conflictingItem.VirtualFilePath));
                result.ProcessLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056247857), conflictingItem.Id));
                foreach (var hiddenItem in conflictingItem.ConflictedItems)
                {
                    result.ProcessLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056247857), hiddenItem.Id));
                }
                result.ProcessLog.AppendLine();
            }
            // A following run over Enumerable visits only the conflicting groups, in the sorted
            // order.
            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItemAndConflictInfo>(result.ItemsRequiringFutureHandling);
        }

        private List<StorageEntryInfoWithRootItemAndConflictInfo> GetConflictingItems()
        {
            // A group with an empty ConflictedItems list is a single item at its location and
            // therefore no conflict.
            var conflictingItems = _conflictingItems.Where(_ => _.ConflictedItems.Count > 0).ToList();
            // Both the groups and each group's hidden items use Order, so deeper paths come first
            // at each level.
            conflictingItems.Sort(Order);
            foreach (var conflictingItem in conflictingItems)
            {
                conflictingItem.ConflictedItems.Sort(Order);
            }
            return conflictingItems;
        }

        /// <summary> Orders items on same level </summary>
        private int Order(StorageEntryInfoWithRootItemAndConflictInfo x, StorageEntryInfoWithRootItemAndConflictInfo y)
        {
            //first ExternalId contains more delimiters
            var xSlashCount = x.Id.Count(_ => _ == Path.DirectorySeparatorChar);
            var ySlashCount = y.Id.Count(_ => _ == Path.DirectorySeparatorChar);
            // The result is negative when x has more separators: "C:\a\b\f" (3) against "C:\a\g"
            // (2) gives 2 - 3 = -1, so the deeper x sorts first.
            var offsetFirstDistinction = ySlashCount - xSlashCount;
            // bool.CompareTo ranks false below true, so on a tie non-directories sort before
            // directories.
            if (offsetFirstDistinction == 0)
            {
                //second footers before directories, cause footer need proper filename
                offsetFirstDistinction = x.IsDirectory.CompareTo(y.IsDirectory);
            }
            // As a final tiebreaker, names are compared ordinally, so uppercase letters sort
            // before lowercase ones.
            if (offsetFirstDistinction == 0)
            {
                //last names
                offsetFirstDistinction = string.CompareOrdinal(x.VirtualFilenameWithExtenison, y.VirtualFilenameWithExtenison);
            }
            return offsetFirstDistinction;
        }

        public override long TotalAtomicOperationsCountForItem(StorageEntryInfoWithRootItemAndConflictInfo item)
        {
            // One atomic operation per hidden item: a group hiding two entries counts 2, and a
            // group with none counts 0.
            var total = item.ConflictedItems.Count;
            return total;
        }
    }
}
