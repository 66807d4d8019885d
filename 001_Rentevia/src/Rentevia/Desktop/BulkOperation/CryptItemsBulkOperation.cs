using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.IO;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Threading;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    /// <summary>
    /// Bulk Operation to encrypt / decrypt folder structure.
    /// </summary>
    public partial class CryptItemsBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>, IProgress<ByteProgress>
    {
        /// <summary>
        /// Indicates to encrypt (i.e. true) or decrypt (i.e. false) folder structure.
        /// </summary>
        private readonly bool mEncrypt;

        /// <summary>
        /// Provides filesystem related functionality.
        /// </summary>
        private readonly IFileSystemService mFileSystemService = Rentevia.UI.WPF.BCApp.ServicesHolder.FileSystemService;

        /// <summary>
        /// Maps original (absolute) path to new (absolute) path.
        /// </summary>
        private readonly Dictionary<string, string> mPathMappings;

        /// <summary>
        /// Stores the rootitem in the case the operation was cancelled.
        /// </summary>
        private StorageEntryInfoWithRootItem mRootItem;

        /// <summary>
        /// The atomic progress of current originating item.
        /// </summary>
        private IProgress<AtomicProgress> mOriginatingItemAtomicProgress;

        /// <summary>
        /// Absolute path of the encrypted folder structure.
        /// </summary>
        private readonly Stack<Tuple<string, string>> mAbsolutePathSourceDestinationPairsToCopyTimestamps;

        /// <summary>
        /// (Relative) physical paths of the encrypted folder structure.
        /// (If none is set, the whole sync folder will be used.)
        /// </summary>
        private IList<string> mRootItemAbsoluteVirtualPaths;

        /// <summary>
        /// UI / UX options.
        /// </summary>
        private readonly BulkOperationUIOptions mUIOptions;

        /// <summary>
        /// Runs the delayed Explorer refresh notifications one after another.
        /// </summary>
        private readonly TaskFactory mCopyTimeStampsTaskFactory = new TaskFactory(new LimitedConcurrencyLevelTaskScheduler(1));

        /// <summary>
        /// Create a bulk operation to encrypt or decrypt folder structure.
        /// </summary>
        /// <param name="rootItemAbsoluteVirtualPaths">(Relative) physical path of the encrypted item.</param>
        /// <param name="encrypt">Indicates to encrypt (i.e. true) or decrypt (i.e. false) folder structure.</param>
        /// <param name="cancellationTokenSource">Indicator to cancel.</param>
        public CryptItemsBulkOperation(IList<string> rootItemAbsoluteVirtualPaths, bool encrypt, System.Threading.CancellationTokenSource cancellationTokenSource = null) : base(cancellationTokenSource)
        {
            // A null list is allowed here; Prepare fills it from the enumerated items.
            this.SetRootItemAbsoluteVirtualPaths(rootItemAbsoluteVirtualPaths);
            mEncrypt = encrypt;

            mPathMappings = new Dictionary<string, string>();
            // Directories are pushed in top-down order, so the deepest open folder is always on
            // top; this order is what TryToCopyTimestampsForFilesUntil relies on.
            mAbsolutePathSourceDestinationPairsToCopyTimestamps = new Stack<Tuple<string, string>>();

            mUIOptions = new BulkOperationUIOptions
            {
                DisplayModifyWarning = true,
                DisplaySyncWarningOnSuccess = true,
                ProgressDescription = mEncrypt ? SecStrings.BUSY_EncryptingX : SecStrings.BUSY_DecryptingX
            };
        }

        private IList<string> GetRootItemAbsoluteVirtualPaths() {
            return mRootItemAbsoluteVirtualPaths;
        }

        private void SetRootItemAbsoluteVirtualPaths(IList<string> value) {
            mRootItemAbsoluteVirtualPaths = value;
        }

        /// <inheritdoc/>
        public override BulkOperationUIOptions UIOptions => mUIOptions;

        /// <summary>
        /// Report progress.
        /// </summary>
        public void Report(ByteProgress value)
        {
            // Byte deltas from encrypting or decrypting a file are passed to the progress of the
            // item currently running, which Execute stores just before it starts the file.
            mOriginatingItemAtomicProgress.Report(new AtomicProgress()
            {
                AtomicOperationsDeltaSinceLastCall = value.Delta
            });
        }

        /// <summary>
        /// Creates the cancellable <see cref="AbstractBulkEnumerable{T}"/>.
        /// </summary>
        /// <returns><see cref="AbstractBulkEnumerable{T}"/></returns>
        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            var recursiveEnumerableContext = new RecursiveEnumerableContext();
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, GetRootItemAbsoluteVirtualPaths(),
                recursiveEnumerableContext, progress, cancellationToken);
        }

        /// <summary>
        /// Lifecycle event of a Bulk Operation.
        /// This method is called before a operation starts executing items.
        /// </summary>
        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            if (GetRootItemAbsoluteVirtualPaths() == null)
            {
                // With no roots given, every enumerated item ID becomes a root. Each one gets its
                // own entry in mPathMappings.
                var allRootItems = Enumerable.Select(x => x.Id).ToList();
                SetRootItemAbsoluteVirtualPaths(allRootItems);
            }

            foreach (var item in GetRootItemAbsoluteVirtualPaths())
            {
                // Suspend DirectoryWatchers for the Sync-Folder, so they wont fire "everything changed" if we encrypt / decrypt a lot of items
                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(item);
                desktopLocation?.SuspendDirectoryWatcher();
                // The destination is resolved once per root, before any item runs. A directory
                // root therefore keeps one unique suffixed name, for example a folder plus the
                // encrypted suffix, even after that folder is created. Dictionary.Add throws on
                // duplicate roots.
                mPathMappings.Add(item, GetDestinationPath(item));
            }
        }

        /// <summary>
        /// Called once for every item.
        /// </summary>
        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            // for the progress bar, we report all items 10 MB before getting to all files
            progress.Report(new AtomicProgress { AtomicOperationsDeltaSinceLastCall = 10 * 1024 * 1024L });

            // The most recent root is remembered, so a canceled run can tell which root was only
            // partly processed.
            if (item.IsRootItem)
            {
                mRootItem = item;
            }

            mOriginatingItemAtomicProgress = progress;

            // For a directory that is not a root, the destination is its relative path placed
            // under the mapped root destination.
            var destinationPath = GetDestinationPath(item);
            // True when the item is already in the target state, for example an encrypted file met
            // while encrypting. The nested diagram shows why such items must not be crypted a
            // second time.
            if (mFileSystemService.IsEncryptedItem(item.Id) == mEncrypt)
            {
                /*
                 * Folder Structure with hardlinks:
                 * root
                 * -z (original)
                 * -x (hardlink to z)
                 * if user now cryptes, this generates the following structure
                 * root_bc
                 * -(z_bc) (original)
                 * -(x_bc) (original) -> this would overwrite z!
                 * 
                 * Folder Structure encrypted with deep recursion
                 * root
                 * -deepu
                 * -y (safe_encrypted)
                 * -z (unsafe_encrypted)
                 * so if user decrypts, this generates the following structure
                 * root_plain
                 * -deepu
                 * -(deepu_plain)
                 * -y_plain (unsafe_encrypted)
                 * -(z_plain) (safe_encrypted)
                 * -(y_plain_plain)
                 * -(deepu_plain_plain)
                 * -(z_plain_plain)
                 * so decrypting safe_encrypted again is unsafe
                */

                // IsEncryptedItem(item.Id) == mEncrypt since we are already in a pair file
                if (destinationPath == item.Id)
                {
                    // Equal paths mean that handling the item would write onto itself.
                    return;
                }

                // The file is copied as is rather than crypted again. FailIfExists keeps a
                // hard-linked duplicate from overwriting an existing target.
                if (!item.IsDirectory)
                {
                    // CopyDirectoryProperties has already been called on destination folder 
                    // copy modified time here since these pair files already exist
                    File.Copy(item.Id, destinationPath, CopyOptions.FailIfExists, true);
                    return;
                }
            }
            
            if (item.IsDirectory)
            {
                if (mEncrypt)
                {
                    mFileSystemService.CreateEncryptedDirectory(destinationPath);
                }
                else
                {
                    mFileSystemService.CreatePlaintextDirectory(destinationPath);
                }

                // in case there are some files left which didnt copy their timestamps we will do it here before we leave the folder
                TryToCopyTimestampsForFilesUntil(item.Id);

                // The directory's own properties are copied later, once every item inside it is
                // done. Writing files into it would otherwise change its timestamps again.
                this.mAbsolutePathSourceDestinationPairsToCopyTimestamps.Push(new Tuple<string, string>(item.Id, destinationPath));
            }
            else
            {
                if (mEncrypt)
                {
                    // The operation itself is passed as the byte progress, so Report forwards byte
                    // deltas to this item's atomic progress.
                    mFileSystemService.EncryptFile(item.Id, destinationPath, this, cancellationToken);
                }
                else
                {
                    mFileSystemService.DecryptFile(item.Id, destinationPath, this, cancellationToken);
                }
            }
        }

        /// <summary>
        /// Returns the absolute destination path of the item.
        /// </summary>
        private string GetDestinationPath(string path)
        {
            // Only existing directories get a suffix and a unique name; files keep their path, and
            // the encrypted or plain form comes from the file service.
            if (Directory.Exists(path))
            {
                var suffix = mEncrypt ? mFileSystemService.EncryptedItemSuffix : mFileSystemService.PlaintextItemSuffix;
                return Path.MakeUnique(path + suffix);
            }

            return path;
        }

        /// <summary>
        /// Returns the absolute destination path of the item.
        /// </summary>
        private string GetDestinationPath(StorageEntryInfoWithRootItem item)
        {
            if (item.IsRootItem)
            {
                return mPathMappings[item.Id];
            }

            // Cuts off the root prefix and any leading separators, so Combine adds the rest under
            // the destination. For example root C:\a and item C:\a\b\c.txt give b\c.txt.
            var relativeItemPath = item.Id.Substring(item.RootItem.Id.Length).TrimStart(Path.PathSeparatorChars);
            var absoluteDestinationFolder = mPathMappings[item.RootItem.Id];

            return Path.Combine(absoluteDestinationFolder, relativeItemPath);
        }

        /// <summary>
        /// Counts the size of a file plus a fixed amount for every item.
        /// </summary>
        public override long TotalAtomicOperationsCountForItem(StorageEntryInfoWithRootItem item)
        {
            // Each item counts as 10 MiB (10485760) plus its file size, so folders and empty files
            // still move the bar. A 1 MiB file counts as 11534336; this matches the 10 MiB
            // reported at the start of Execute.
            return (item.IsDirectory ? 0 : item.FileSize) + 10 * 1024 * 1024L;
        }

        private void TryToCopyTimestampsForFilesUntil(string encryptedFolderPath)
        {
            // Pops every stacked folder that is not a parent of the given path, meaning all
            // folders already left. A null path empties the whole stack.
            while (this.mAbsolutePathSourceDestinationPairsToCopyTimestamps.Count > 0 &&
                    (encryptedFolderPath == null || !Path.IsParent(this.mAbsolutePathSourceDestinationPairsToCopyTimestamps.Peek().Item1, encryptedFolderPath)))
            {
                Tuple<string, string> currentPair = this.mAbsolutePathSourceDestinationPairsToCopyTimestamps.Pop();

                try
                {
                    this.mFileSystemService.CopyDirectoryProperties(currentPair.Item1, currentPair.Item2);
                }
                catch (Exception e)
                {
                    // A failure is only logged, so the other folders still get their properties
                    // and the operation goes on.
                    Log.FileSystem.Error("Failed to copy properties of src_folder_path: " + currentPair.Item1 + " after " + (this.mEncrypt ? "decrypting" : "encrypting"), e);
                }
            }
        }

        /// <summary>
        /// Lifecycle event of a Bulk Operation.
        /// This method is called before a operation finishes (syncer starts, user message is shown) or gets suspended (because of running into <see cref="RequiresFutureHandling"/>).
        /// </summary>
        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            // If we got all pairs, then delete the source items
            // otherwise reject it
            if (!result.Canceled)
            {
                // Done before deleting, because CopyDirectoryProperties reads the source folders.
                TryToCopyTimestampsForFilesUntil(null);
                var itemsToDelete = GetSourceFolderPathsToDelete(result);

                foreach (var item in itemsToDelete)
                {
                    // The shell ID is read before the delete, since the path can no longer be
                    // parsed once the item is gone.
                    global::Native.Legacy.GeneralNative.SHParseDisplayName(item, IntPtr.Zero, out IntPtr ppidl, 0, IntPtr.Zero);
                    try
                    {
                        mFileSystemService.DeleteItem(item);
                    }
                    catch (Exception)
                    {
                        // indicate that the previous mEncrypt folder could not be deleted -> Option to retry
                        result.SourceFolderDeleteFailed = true;
                    }
                    // Sent even when the delete failed, so Explorer rereads the location either
                    // way.
                    Native.GeneralNative.SHChangeNotify(Native.GeneralNative.SHCNE.DELETE, Native.GeneralNative.SHCNF.FLUSH, ppidl, IntPtr.Zero);
                }
            }

            // all copies and update rules have been being performed
            foreach (var item in GetRootItemAbsoluteVirtualPaths())
            {
                // Resume DirectoryWatchers for the Sync-Folder
                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(item);
                // Watchers are resumed even after a cancel, so every suspend from Prepare is
                // matched.
                desktopLocation?.ResumeDirectoryWatcher();

                // Invoke notifications for the Explorer to recognize this change
                FireRefresherOnWinOs(item);
                // Also fire notifications for the new encrypted folder
                FireRefresherOnWinOs(mPathMappings[item]);
            }
        }

        /// <summary>
        /// The single-thread scheduler runs these notifications one at a time. The one-second delay
        /// lets the file system settle first.
        /// </summary>
        private void FireRefresherOnWinOs(string path)
        {
            mCopyTimeStampsTaskFactory.StartNew(async () =>
            {
                await Task.Delay(1000);
                Native.GeneralNative.SHChangeNotifyWithPath(Native.GeneralNative.SHCNE.UPDATEITEM, Native.GeneralNative.SHCNF.FLUSH, path);
            });
        }

        /// <summary>
        /// Skipped items could be writeprotected or ignored by bulk filter cause of excludes.
        /// So for cancelled and successful finished operations the processed source items will be deleted without those skipped items.
        /// This will be updated with actual partner rules of the actual crypt session.
        /// </summary>
        /// <param name="result">Bulk operation results.</param>
        private List<string> GetSourceFolderPathsToDelete(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            // Copied, so removing entries here leaves the root list unchanged.
            var absoluteSourceFoldersToDeletePath = new List<string>(GetRootItemAbsoluteVirtualPaths());
            // remove dirs which can't deleted (Problem with Windows OneDrive mounted as network drive)
            absoluteSourceFoldersToDeletePath.RemoveAll(IsDirectoryNotAccessible);

            // remove root items with skipped folder or content inside
            foreach (var skippedItem in result.SkippedItems.Keys)
            {
                // A root that was skipped, or that contains a skipped item, keeps its source,
                // since its content was not fully crypted.
                absoluteSourceFoldersToDeletePath.RemoveAll(rootItemAbsoluteVirtualPath => (rootItemAbsoluteVirtualPath == skippedItem.Id || Path.IsParent(rootItemAbsoluteVirtualPath, skippedItem.Id)));
            }

            // if different previous and new destination pair is stored and last item is deleted 
            // due to missing source folder (cause of cancelation of bulk operation)  then delete the new destination pair
            if (result.Canceled)
            {
                // A root whose destination was never created keeps its source.
                foreach (var rootItemAbsoluteVirtualPath in mPathMappings.Keys)
                {
                    // remove non existing destination root path
                    if (!Directory.Exists(mPathMappings[rootItemAbsoluteVirtualPath]))
                    {
                        absoluteSourceFoldersToDeletePath.Remove(rootItemAbsoluteVirtualPath);
                    }
                }
                // The partly processed root always keeps its source. Its destination is deleted
                // instead, which undoes the incomplete copy.
                if (this.mRootItem != null)
                {
                    // remove source of the last bulk item if no destination root path doesn't exist
                    absoluteSourceFoldersToDeletePath.Remove(this.mRootItem.Id);
                    // instead add new destination root path if it exists
                    if (Directory.Exists(mPathMappings[this.mRootItem.Id]))
                    {
                        absoluteSourceFoldersToDeletePath.Add(mPathMappings[this.mRootItem.Id]);
                    }
                }
            }

            return absoluteSourceFoldersToDeletePath;
        }

        /// <summary>
        /// True for a root that is no folder (a file, whose destination is its own path) or a
        /// folder that can't be opened for deletion, e.g. on a cloud drive mounted as a network
        /// drive.
        /// </summary>
        private static bool IsDirectoryNotAccessible(string absolutePath)
        {
            return !Directory.Exists(absolutePath) || !Directory.CanOpen(absolutePath, FileSystemRights.Delete, FileShare.ReadWriteDelete, 3000);
        }
    }
}
