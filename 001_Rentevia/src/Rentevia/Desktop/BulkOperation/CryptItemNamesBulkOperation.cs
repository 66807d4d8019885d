using System;
using System.Collections.Generic;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using System.Text;

namespace Rentevia.Desktop.BulkOperation
{
    /// <summary>
    /// Bulk Operation to just encrypt / decrypt the filenames of items (eg. used by cloud drives).
    /// </summary>
    public class CryptItemNamesBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        /// <summary>
        /// Indicates to encrypt (i.e. true) or decrypt (i.e. false) file names.
        /// </summary>
        private readonly bool mEncrypt;

        /// <summary>
        /// Provides filesystem related functionality.
        /// </summary>
        private readonly IFileSystemService mFileSystemService = Rentevia.UI.WPF.BCApp.ServicesHolder.FileSystemService;

        /// <summary>
        /// Absolute paths of the items to crypt their filenames.
        /// </summary>
        private readonly IList<string> mRootItemAbsoluteVirtualPaths;

        /// <summary>
        /// Provides access to filename cryption.
        /// </summary>
        private readonly LocationService mLocationService = Rentevia.UI.WPF.BCApp.ServicesHolder.LocationService;

        /// <summary>
        /// UI / UX options.
        /// </summary>
        private readonly BulkOperationUIOptions mUIOptions;

        /// <summary>
        /// Create a bulk operation to encrypt or decrypt folder structure.
        /// </summary>
        /// <param name="rootItemAbsoluteVirtualPaths">(Relative) physical path of the encrypted item.</param>
        /// <param name="encrypt">Indicates to encrypt (i.e. true) or decrypt (i.e. false) file names.</param>
        /// <param name="cancellationTokenSource">Indicator to cancel.</param>
        public CryptItemNamesBulkOperation(IList<string> rootItemAbsoluteVirtualPaths, bool encrypt, System.Threading.CancellationTokenSource cancellationTokenSource = null) : base(cancellationTokenSource)
        {
            // The list is stored, not copied, so later changes by the caller show up in
            // enumeration and in the watcher suspend and resume loops.
            mRootItemAbsoluteVirtualPaths = rootItemAbsoluteVirtualPaths;
            mEncrypt = encrypt;

            // No FutureHandlingMessage is set, since Execute never throws RequiresFutureHandling.
            mUIOptions = new BulkOperationUIOptions
            {
                ProgressDescription = mEncrypt ? SecStrings.BUSY_EncryptingFilenameOfX : SecStrings.BUSY_DecryptingFilenameOfX,
                DisplayModifyWarning = true,
                DisplaySyncWarningOnSuccess = true
            };
        }

        private IList<string> GetRootItemAbsoluteVirtualPaths() {
            return mRootItemAbsoluteVirtualPaths;
        }

        /// <inheritdoc/>
        public override BulkOperationUIOptions UIOptions => mUIOptions;

        /// <summary>
        /// Creates the cancellable <see cref="AbstractBulkEnumerable{T}"/>.
        /// </summary>
        /// <returns><see cref="AbstractBulkEnumerable{T}"/></returns>
        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            var recursiveEnumerableContext = new RecursiveEnumerableContext();
            // Every root path is enumerated top down in a single snapshot; the null first argument
            // matches the other bulk operations.
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, GetRootItemAbsoluteVirtualPaths(),
                recursiveEnumerableContext, progress, cancellationToken);
        }

        /// <summary>
        /// Lifecycle event of a Bulk Operation.
        /// This method is called before a operation starts executing items.
        /// </summary>
        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            // Suspend DirectoryWatchers for the Sync-Folder, so they won't fire "everything changed" if we rename a lot of items
            foreach (var item in GetRootItemAbsoluteVirtualPaths())
            {
                // Null when the path lies in no valid desktop location; such roots are still
                // renamed, just without suspending a watcher.
                var desktopLocation = Locations.DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(item);
                // Each suspend here must be matched by the resume in BeforeFinished, which walks
                // the same list.
                desktopLocation?.SuspendDirectoryWatcher();
            }
        }

        /// <summary>
        /// Lifecycle event of a Bulk Operation.
        /// This method is called before a operation finishes (syncer starts, user message is shown) or gets suspended (because of running into <see cref="RequiresFutureHandling"/>).
        /// </summary>
        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            foreach (var item in GetRootItemAbsoluteVirtualPaths())
            {
                // Resume DirectoryWatchers for the Sync-Folder
                var desktopLocation = Locations.DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(item);
                // Runs on every finish, canceled or not, so watchers suspended in Prepare are
                // resumed even on failure.
                desktopLocation?.ResumeDirectoryWatcher();
            }
        }

        /// <summary>
        /// Called once for every item.
        /// </summary>
        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            if (!mFileSystemService.IsEncryptedItem(item.Id))
            {
                // Plain items still count as one step, so the progress total stays reachable.
                progress.Report(new AtomicProgress() {AtomicOperationsDeltaSinceLastCall = 1});
                return;
            }
            // Only encrypted items reach this point; which call runs depends only on the flag
            // passed to the constructor.
            if (mEncrypt)
            {
                mLocationService.EncryptFilename(item.Id, cancellationToken);
            }
            else
            {
                mLocationService.DecryptFilename(item.Id, cancellationToken);
            }
            // Reported after the rename, so an exception from the location service leaves this
            // item's step unreported.
            progress.Report(new AtomicProgress() { AtomicOperationsDeltaSinceLastCall = 1 });
        }
    }
}
