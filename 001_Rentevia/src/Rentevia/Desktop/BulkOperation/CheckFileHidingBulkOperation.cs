/*
 * Finds physical items whose virtual names collide within one physical directory, so that one item
 * hides others. It walks the roots bottom-up, and Execute resolves each item's virtual path and
 * groups items by virtual file name and physical directory in conflictedItems. BeforeFinished
 * keeps only the groups with more than one conflicted item, sorts them and logs them. It then
 * passes them on as items requiring future handling and makes them the new Enumerable. Run stores
 * the progress sink so that Report can forward adjusted counts to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Desktop.IO;
using Rentevia.UI.WPF;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class CheckFileHidingBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>
    {
        private readonly IFileSystemService fileSystemService = BCApp.ServicesHolder.FileSystemService;
        /// <summary>
        /// Accumulates groups across every Execute call of a run; it is never cleared.
        /// </summary>
        private readonly List<StorageEntryInfoWithRootItemAndConflictInfo> conflictedItems;
        private readonly IList<string> rootItemFullPaths;
        private IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> _progress;
        private readonly RecursiveEnumerableContext enumerableContext;
        private readonly BulkOperationUIOptions uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_CheckingIfXHidesOtherItems,
            FutureHandlingMessage = SecStrings.MSG_FoundXItemsHidingOtherItemsContinueToRenameAccordingToSceme,
            FutureHandlingTitle = SecStrings.LAB_ResolveNameConflicts,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = true
        };

        public override BulkOperationUIOptions UIOptions { get { return uiOptions; } }

        public CheckFileHidingBulkOperation(IList<string> rootItemFullPaths, RecursiveEnumerableContext enumerableContext, System.Threading.CancellationTokenSource cancellationTokenSource = null) : base(cancellationTokenSource)
        {
            this.enumerableContext = enumerableContext;
            this.rootItemFullPaths = rootItemFullPaths;
            this.conflictedItems = new List<StorageEntryInfoWithRootItemAndConflictInfo>();
        }

        protected override void Execute(StorageEntryInfoWithRootItemAndConflictInfo item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            // Header files are left out, so they never form or join a group.
            if (FilenameHelper.IsRenteviaHeaderFilename(Fenvivia.Common.IO.Path.GetFileName(item.Id)))
                return;

            var filePath = fileSystemService.GetVirtualPath(item.Id);
            var filename = Fenvivia.Common.IO.Path.GetFileName(filePath);
            var directory = Fenvivia.Common.IO.Path.GetDirectoryName(item.Id);

            // These fields are set on the walked item too, so the sort in ItemComparison and the
            // log can use them on entries added to ConflictedItems.
            item.VirtualFilenameWithExtenison = filename;
            item.VirtualFilePath = filePath;
            item.PhysicalDirPath = directory;

        // A group is found by exact string match on both the virtual file name and the physical
        // directory.
        var conflictedItem = conflictedItems.FirstOrDefault(i => i.VirtualFilenameWithExtenison == filename && i.PhysicalDirPath == directory);


            if (conflictedItem == null)
            {
                // The first item with a given name and directory becomes the group head as a new
                // entry built from it. Later items land in that head's ConflictedItems.
                conflictedItems.Add(new StorageEntryInfoWithRootItemAndConflictInfo(item) { VirtualFilenameWithExtenison = filename, PhysicalDirPath = directory, VirtualFilePath = filePath });
                return;
            }

            // Items already in the group are not added again.
            if (!conflictedItem.ConflictedItems.Contains(item))
            {
                conflictedItem.ConflictedItems.Add(item);
            }
        }

        /// <summary>
        /// Keeps the progress sink so that Report can forward values to it.
        /// </summary>
        public override BulkOperationResult<StorageEntryInfoWithRootItemAndConflictInfo> Run(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress = null)
        {
            _progress = progress;
            return base.Run(progress);
        }

        /// <summary>
        /// Copies the item counts into the atomic counts. For example, 40 of 120 items reports 40
        /// of 120 atomic operations.
        /// </summary>
        public void Report(BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo> value)
        {
            //since we don't iterate twice, we are fine with repetetive progress calls.
            value.CurrentAtomicOperationsCount = value.CurrentItemCount;
            value.TotalAtomicOperationsCount = value.TotalItemCount;

            _progress.Report(value);
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItemAndConflictInfo> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress, System.Threading.CancellationToken cancellationToken)
        {
            // Bottom-up order yields the contents of a directory before the directory itself.
            return new BottomUpFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItemAndConflictInfo>((LocalStorageOperator)null, rootItemFullPaths, enumerableContext, progress, cancellationToken);
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItemAndConflictInfo> result)
        {
            var hidingItems = GetConflictedItemsWithMoreThanOneConflict();
            result.ItemsRequiringFutureHandling = hidingItems;

            // The heading is written even when no groups were found.
            result.ProcessLog.AppendLine(df.aof(1695649849));
            result.ProcessLog.AppendLine();
            foreach (var hidingItem in hidingItems)
            {
                // Each group is logged as its virtual path, the head's physical id, and then each
                // conflicted item's physical id.
                result.ProcessLog.AppendLine(df.aof(1695649804) + hidingItem.VirtualFilePath);
                result.ProcessLog.AppendLine(df.aof(1695649872) + hidingItem.Id);
                foreach (var conflictItem in hidingItem.ConflictedItems)
                {
                    result.ProcessLog.AppendLine(df.aof(1695649872) + conflictItem.Id);
                }
                result.ProcessLog.AppendLine();
            }

            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItemAndConflictInfo>(result.ItemsRequiringFutureHandling);
        }

        private List<StorageEntryInfoWithRootItemAndConflictInfo> GetConflictedItemsWithMoreThanOneConflict()
        {
            // Only groups with more than one entry in ConflictedItems are kept as hiding items.
            var hidingItems = conflictedItems.Where(i => i.ConflictedItems.Count > 1).ToList();

            hidingItems.Sort(ItemComparison);
            foreach (var hidingItem in hidingItems)
            {
                hidingItem.ConflictedItems.Sort(ItemComparison);
            }

            return hidingItems;
        }

        //Files and directories are sorted by hierachie: innermost first. Directories, which cannot be renamed because of hierachie issues, are renamed in the previous step.
        private int ItemComparison(StorageEntryInfoWithRootItemAndConflictInfo a, StorageEntryInfoWithRootItemAndConflictInfo b)
        {
            // More '/' characters puts an item first. For a = "/x/y/z" (3) and b = "/x/w" (2), the
            // result is 2 - 3 = -1, so a sorts first.
            int id = b.Id.Count(c => c == '/') - a.Id.Count(c => c == '/');
            if (id == 0)
            {
                // At equal depth, files come before directories. For a file a and a directory b,
                // the result is 0 - 1 = -1.
                id = (a.IsDirectory ? 1 : 0) - (b.IsDirectory ? 1 : 0);
            }
            if (id == 0)
            {
                // The last tie-break is an ordinal comparison of the virtual file names.
                id = string.CompareOrdinal(a.VirtualFilenameWithExtenison, b.VirtualFilenameWithExtenison);
            }

            return id;
        }

        /// <summary>
        /// Each group counts one atomic operation for each entry in its ConflictedItems.
        /// </summary>
        public override long TotalAtomicOperationsCountForItem(StorageEntryInfoWithRootItemAndConflictInfo item)
        {
            return item.ConflictedItems.Count;
        }

    }
}
