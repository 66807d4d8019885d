/*
 * Renames the items that clash with a requested name inside the mounted virtual volume, so that
 * the requested entry can be seen again. CreateChainedOperation runs a
 * CheckFileHidingBulkOperation and then this operation as one chained job, and the rename step
 * handles items of type StorageEntryInfoWithRootItemAndConflictInfo. Prepare suspends the
 * directory watchers of the given physical paths and BeforeFinished resumes them, so every rename
 * in Execute happens while those watchers are suspended. After the chain finishes, the guardian
 * for the parent virtual directory is invalidated. A small provider-carrying subclass of
 * StorageEntryInfoWithRootItem is also declared here.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Core.Helper;
using Rentevia.Core.IO;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Rentevia.Assets.Strings;

namespace Rentevia.Desktop.BulkOperation
{

    /// <summary>
    /// Bulk step that, for each item, gives every one of its conflicting entries a free numbered
    /// name. It keeps state across Execute calls so that an entry is renamed only once per
    /// operation.
    /// </summary>
    public class ResolveFileHidingBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>
    {
        /// <summary>
        /// Drive letter plus the virtual path of the first physical path. It stays null if building
        /// it throws, and then BeforeFinished offers no open-location action.
        /// </summary>
        private readonly string _virtualLocation;
        private readonly List<string> _fullPhysicalPaths;
        private readonly RenteviaDesktopApp _rentevia;
        /// <summary>
        /// Conflicting entries already renamed by earlier Execute calls on this instance. Execute
        /// checks it with List.Contains, so it relies on the element type's equality.
        /// </summary>
        private readonly List<StorageEntryInfoWithRootItem> _renamedItems = new List<StorageEntryInfoWithRootItem>();

        /// <summary>
        /// UI settings for this step alone. The chained operation built in CreateChainedOperation
        /// passes its own options.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BulkOperationUIOptions _options = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_RenamingX,
            DisplayModifyWarning = true,
            DisplaySyncWarningOnSuccess = true,
        };

        #region Constructor

        /// <summary>
        /// Private, so instances come only from CreateChainedOperation. A null
        /// CancellationTokenSource is passed to the base.
        /// </summary>
        private ResolveFileHidingBulkOperation(List<string> fullPhysicalPaths, RenteviaDesktopApp rentevia) : base((CancellationTokenSource)null)
        {
            this._fullPhysicalPaths = fullPhysicalPaths;
            this._rentevia = rentevia;

            try
            {
                // First() throws on an empty list, and GetVirtualPath may also fail. The empty
                // catch absorbs either case and leaves _virtualLocation unset.
                this._virtualLocation = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter + this._rentevia.FileSystemService.GetVirtualPath(fullPhysicalPaths.First());
            }
            catch { }
        }

        #endregion

        #region implemented abstract members of AbstractBulkOperation
        [NotNull]
        public override BulkOperationUIOptions UIOptions
        {
            get
            {
                return this._options;
            }
        }

        /// <summary>
        /// Executes the specified content.
        /// </summary>
        /// <param name="item">The content.</param>
        /// <param name="retryAttempts">The retry attempts.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        protected override void Execute(StorageEntryInfoWithRootItemAndConflictInfo item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            // The item's virtual path is used twice: as is, relative to the volume, for cache
            // mappings, and joined to the drive letter for the existence checks on the mounted
            // volume.
            string requestedPath = item.VirtualFilePath;
            var mountedAbsoluteRequestedPath = Path.Combine(DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter, requestedPath);
            var originalBaseDirectory = Path.GetDirectoryName(requestedPath);
            var baseDirectory = Path.GetDirectoryName(mountedAbsoluteRequestedPath);

            // The requested name is split so the counter can go between stem and extension. For
            // example, "report.txt" gives "report" and ".txt", and every candidate is built from
            // those two parts plus the counter.
            var requestedItemWithoutExtension = Path.GetFileNameWithoutExtension(item.VirtualFilenameWithExtenison);
            var requestedItemExtension = Path.GetExtension(item.VirtualFilenameWithExtenison);

            List<StorageEntryInfoWithRootItemAndConflictInfo> conflictedItems = item.ConflictedItems;

            // Virtual paths handed out during this call, so two conflicting entries of the same
            // item never get the same candidate, even before the file system shows the first
            // rename.
            var alreadyRenamedItems = new List<string>();

            int processedItems = 1;
            // Header line for the log. The retry fragment is added only when retryAttempts is
            // nonzero; otherwise an empty string takes its place.
            processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056251729), retryAttempts != 0 ? string.Format(ResourceStrings.Lookup(-1056251703), retryAttempts) : string.Empty, item.VirtualFilenameWithExtenison));
            processLog.AppendLine();

            // Log the processed entry
            processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056251675), processedItems++));
            processLog.AppendLine(ResourceStrings.Lookup(-1056251652));
            processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056247857), item.Id));
            processLog.AppendLine(ResourceStrings.Lookup(-1056251893));
            processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056247857), mountedAbsoluteRequestedPath));
            processLog.AppendLine();

            foreach (StorageEntryInfoWithRootItemAndConflictInfo conflictedItem in conflictedItems)
            {
                // Skips an entry that an earlier item in this operation has already moved out of
                // the way.
                if (_renamedItems.Contains(conflictedItem))
                {
                    continue;
                }

                // The counter restarts for each conflicting entry, so collisions are settled by
                // the checks below. For example, with two entries and nothing on disk, the first
                // gets counter 1 and the second finds 1 in alreadyRenamedItems and takes 2.
                int index = 0;
                using (var writeLocation = SecItem.GetWrite(conflictedItem.Id, this._rentevia.LegacyCore))
                {
                    var oldFullPath = writeLocation.FullPath;
                    var oldDirectory = Path.GetDirectoryName(oldFullPath);

                    while (true)
                    {
                        // Incremented before use, so the first candidate always uses 1.
                        ++index;
                        var potentialNewName = string.Format(ResourceStrings.Lookup(-1056251870), requestedItemWithoutExtension, index, requestedItemExtension);
                        var potentialNewPhysicalName = potentialNewName;
                        // When the storage encrypts file names, the physical name is worked out
                        // from the readable candidate. An unencrypted location uses the readable
                        // name unchanged.
                        if (writeLocation.IsEncrypted && writeLocation.HasEncryptedFilename)
                        {
                            potentialNewPhysicalName = writeLocation.GetPhysicalFilename(potentialNewName, true);
                        }
                        // Encrypted files that keep readable names carry the Rentevia extension
                        // on disk. Directories never get it.
                        if (!conflictedItem.IsDirectory && writeLocation.IsEncrypted && !writeLocation.HasEncryptedFilename)
                        {
                            potentialNewPhysicalName = FilenameHelper.AddRenteviaExtension(potentialNewPhysicalName);
                        }
                        // The physical target stays in the entry's own physical directory. The
                        // virtual and relative paths are built from the requested item's
                        // directory, which is where the new name will appear.
                        var potentialNewFullPhysicalItemPath = Path.Combine(oldDirectory, potentialNewPhysicalName);
                        var potentialNewFullVirtualItemPath = Path.Combine(baseDirectory, potentialNewName);
                        var potentialNewRelativeItemPath = Path.Combine(originalBaseDirectory, potentialNewName);

                        // A candidate is rejected if it was already handed out in this call, or if
                        // it exists on the mounted volume or on disk. The loop then tries the next
                        // counter, and only a free name ends it.
                        if (alreadyRenamedItems.Contains(potentialNewFullVirtualItemPath, StringComparer.OrdinalIgnoreCase) ||
                            Path.Exists(potentialNewFullVirtualItemPath) ||
                            Path.Exists(potentialNewFullPhysicalItemPath))
                        {
                            continue;
                        }

                        // Only the physical entry is moved, through its write location, which is
                        // disposed when the using block ends.
                        writeLocation.RenameOrMove(potentialNewFullPhysicalItemPath);

                        // Log the processed entry
                        processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056251675), processedItems++));
                        processLog.AppendLine(ResourceStrings.Lookup(-1056251652));
                        processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056247857), conflictedItem.Id));
                        processLog.AppendLine(ResourceStrings.Lookup(-1056251893));
                        processLog.AppendLine(string.Format(ResourceStrings.Lookup(-1056247857), potentialNewFullVirtualItemPath));
                        processLog.AppendLine();

                        // Recorded only after a successful rename. Afterwards the file cache
                        // mappings are replaced with the requested and new relative paths, paired
                        // with the old and new physical paths.
                        alreadyRenamedItems.Add(potentialNewFullVirtualItemPath);
                        this._renamedItems.Add(conflictedItem);

                        // Mark modified entries
                        FileCacheCoordinator.GetInstance().ReplaceMappings(new List<string>{requestedPath, potentialNewRelativeItemPath}, new List<string>{oldFullPath, potentialNewFullPhysicalItemPath});

                        // One rename per conflicting entry, then on to the next one.
                        break;
                    }
                }
            }

            processLog.AppendLine();
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItemAndConflictInfo> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress, CancellationToken cancellationToken)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// The operation can be customized (typically to add some UI after the operation has finished) by
        /// overriding this method. The method is called just before the BulkOperation background thread
        /// exits (but after all items have been processed). The BulkOperationResult is also passed to the user
        /// in the Finish event, but can be modified by this method (e.g. by updating the FinishAction).
        /// </summary>
        /// <param name="result">The result of the BulkOperation which will ultimatly be passed to the user.</param>
        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItemAndConflictInfo> result)
        {
            // Mirrors Prepare: resumes the watcher of every physical path that still has a valid
            // desktop location. Paths without one are skipped.
            foreach (string physicalFile in _fullPhysicalPaths)
            {
                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalFile);
                if (desktopLocation == null)
                {
                    continue;
                }

                desktopLocation.ResumeDirectoryWatcher();
            }

            // The open-location action is offered only when the constructor managed to build
            // _virtualLocation.
            if (!string.IsNullOrWhiteSpace(_virtualLocation))
            {
                result.FinishActionDescription = SecStrings.LAB_OpenLocation;
                result.FinishAction = OpenExplorerAfterRename;
            }
        }

        /// <summary>
        /// Runs before any item is processed. It suspends the watchers that BeforeFinished will
        /// resume.
        /// </summary>
        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndConflictInfo>> progress, CancellationToken cancellationToken)
        {
            foreach (string physicalFile in _fullPhysicalPaths)
            {
                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalFile);
                if (desktopLocation == null)
                {
                    continue;
                }

                desktopLocation.SuspendDirectoryWatcher();
            }
        }

        [NotNull]
        public static ChainedBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>> CreateChainedOperation(string currentVirtualPath, List<string> fullPhysicalPaths, RecursiveEnumerableContext context, RenteviaDesktopApp rentevia)
        {
            // Both steps get the same physical paths. The check step comes first in the list and
            // the rename step second.
            var checkBulk = new CheckFileHidingBulkOperation(fullPhysicalPaths, rentevia, context, null);
            var renamingBulk = new ResolveFileHidingBulkOperation(fullPhysicalPaths, rentevia);
            // The parent of the current virtual path is captured now for use in the Finished
            // handler.
            var baseVirtualPath = Path.GetDirectoryName(currentVirtualPath);

            var operation = new ChainedBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>(
                new List<AbstractBulkOperation<StorageEntryInfoWithRootItemAndConflictInfo, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndConflictInfo>>>
                {
                    checkBulk,
                    renamingBulk
                }, new BulkOperationUIOptions
                {
                    DisplayModifyWarning = true,
                    DisplaySyncWarningOnSuccess = true
                }, true, false);

            // After the whole chain finishes, the guardian for the parent virtual directory is
            // invalidated while the core instance is locked.
            operation.Finished += (sender, args) =>
            {
                lock (RenteviaApp.Instance.Core)
                {
                    RenteviaApp.Instance.FileSystemService.InvalidateGuardianOnVirtualPath(baseVirtualPath);
                }
            };

            return operation;
        }

        /// <summary>
        /// Opens the virtual location in the file explorer when the user picks the finish action.
        /// </summary>
        private void OpenExplorerAfterRename()
        {
            GeneralNative.OpenExplorerWithLogging(this._virtualLocation, false);
        }
        #endregion
    }


    /// <summary>
    /// StorageEntryInfoWithRootItem with a settable provider loader attached. Its constructors pass
    /// straight to the base, and the one-argument form uses a null root item.
    /// </summary>
    public class StorageEntryInfoWithRootItemAndProvider : StorageEntryInfoWithRootItem
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private AbstractProviderLoader _provider;

        /// <summary>
        /// Marked obsolete as an error, so any call fails at compile time. If it is reached anyway,
        /// it throws.
        /// </summary>
        [Obsolete("Do not use! Will Throw NotImplementedException", true)]
        public StorageEntryInfoWithRootItemAndProvider()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Same as passing null for rootItem to the two-argument constructor.
        /// </summary>
        [UsedImplicitly]
        public StorageEntryInfoWithRootItemAndProvider(StorageEntryInfo storageEntryInfo) : this(storageEntryInfo, null)
        {
        }

        [UsedImplicitly]
        public StorageEntryInfoWithRootItemAndProvider(StorageEntryInfo storageEntryInfo, StorageEntryInfo rootItem) : base(storageEntryInfo, rootItem)
        {
        }

        /// <summary>
        /// Plain get/set over _provider. No constructor sets it, so it is null until assigned.
        /// </summary>
        public AbstractProviderLoader Provider
        {
            get { return _provider; }
            set { _provider = value; }
        }
    }
}
