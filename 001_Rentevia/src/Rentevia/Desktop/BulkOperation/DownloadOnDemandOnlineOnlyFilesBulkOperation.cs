using System;
using System.Linq;
using Rentevia.Assets.Strings;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Common.Storage.BulkOperation.Directives;
using Fenvivia.Common.Storage.BulkOperation;
using Rentevia.Core;
using System.Runtime.ExceptionServices;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;

using VirtualPath = Rentevia.Desktop.VirtualPath;

namespace Rentevia.Desktop.BulkOperation
{
    /// <summary>
    /// Bulk Operation for making files on demand online only availabe locally.
    /// </summary>
    public class DownloadOnDemandOnlineOnlyFilesBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItemAndProvider, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItemAndProvider>>
    {
        /// <summary>
        /// Collection of virtual paths with corresponding provider loader.
        /// </summary>
        private readonly IList<(AbstractProviderLoader, VirtualPath)> mVirtualPathsWithProvider;

        /// <summary>
        /// Tasks for asynchronous downloading files
        /// </summary>
        private readonly List<Task> mDownloadTasks;

        /// <summary>
        /// Semaphore for maximum concurrency.
        /// </summary>
        private readonly SemaphoreSlim mSemaphore;

        /// <summary>
        /// UI / UX options.
        /// </summary>
        private readonly BulkOperationUIOptions mUIOptions;

        /// <summary>
        /// Provides path conversion service.
        /// </summary>
        private readonly IPathConverterService mPathConverterService = Rentevia.UI.WPF.BCApp.ServicesHolder.PathConverterService;

        /// <summary>
        /// Simple Constructor for Bulk Operation for making files on demand online only availabe locally..
        /// </summary>
        public DownloadOnDemandOnlineOnlyFilesBulkOperation(IList<(AbstractProviderLoader, VirtualPath)> virtualPathsWithProvider, bool quiet) : base(null)
        {
            mVirtualPathsWithProvider = virtualPathsWithProvider;
            mDownloadTasks = new List<Task>();
            // At most 8 downloads can run at once; Execute blocks on Wait until a slot is free.
            mSemaphore = new SemaphoreSlim(8);
            // Throws on an empty list; only the first provider's name appears in the warning text.
            var name = virtualPathsWithProvider[0].Item1.GetDisplayName();
            mUIOptions = new BulkOperationUIOptions {
                ProgressDescription = SecStrings.BUSY_DownloadingX,
                DisplayModifyWarning = !quiet,
                DisplaySyncWarningOnSuccess = !quiet,
                CustomModifyWarningTitle = SecStrings.LAB_DownloadSelectedItems,
                CustomModifyWarningText = SecStrings.MSG_AllSelectedItemsWillDownloadedMadeLocallyAvailable + "\n\n" + string.Format(SecStrings.MSG_MakeSureXClientRunningConnectedInternet, name),
                CustomSyncWarningOnSuccessTitle = SecStrings.LAB_DownloadComplete,
                CustomSyncWarningOnSuccessText = SecStrings.MSG_FilesSuccessfullyDownloadedAvailableOffline,
            };
        }

        /// <inheritdoc/>
        public override BulkOperationUIOptions UIOptions => mUIOptions;

        /// <summary>
        /// Runs the download in a progress window named after the first path (on the UI thread).
        /// </summary>
        public void Start()
        {
            new Rentevia.UI.WPF.Views.BulkOperationWindow().Show(this, mVirtualPathsWithProvider[0].Item2.Absolute);
        }

        /// <inheritdoc/>
        protected override void Execute(StorageEntryInfoWithRootItemAndProvider item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            var virtualPath = mPathConverterService.ToVirtualPath(item.Id);
            var physicalPath = mPathConverterService.ToPhysicalPath(virtualPath).Absolute;

            if (item.IsDirectory)
            {
                // For directories the Rentevia header file is checked and downloaded instead of
                // the folder itself.
                physicalPath = Rentevia.Desktop.IO.FilenameHelper.AddRenteviaHeaderFilename(physicalPath);
            }

            var fileSystemEntryInfo = File.GetFileSystemEntryInfo(physicalPath);
            // Missing entries and entries that are not online-only are ignored rather than
            // downloaded.
            if (fileSystemEntryInfo != null && item.Provider.GetOnDemandStateOfFile(physicalPath, fileSystemEntryInfo) == Rentevia.Desktop.IO.OnDemandState.Online)
            {
                try
                {
                    mSemaphore.Wait(cancellationToken);
                    // Release runs when the task ends in any state, so a failed download still
                    // frees its slot. Its exception is seen only when BeforeFinished waits.
                    mDownloadTasks.Add(OnDemandHelper.MakeFileLocalAsync(physicalPath, item.Provider, cancellationToken)
                        .ContinueWith((task) => { mSemaphore.Release(); task.GetAwaiter().GetResult(); }));
                }
                catch (AggregateException e)
                {
                    // Rethrows the inner exception, keeping its stack trace, instead of the
                    // wrapper.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
            else
            {
                progress.Report(AtomicProgress.One);
                // Progress is reported first because Ignore ends the call; ignored items are later
                // left out of the Explorer refresh.
                throw new Ignore();
            }

            // Counted when the download is queued, not when it finishes.
            progress.Report(AtomicProgress.One);
        }

        /// <inheritdoc/>
        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItemAndProvider> result)
        {
            // The base token is used, so a cancel also stops the wait for downloads that are still
            // running.
            var cancellationToken = CancellationTokenSource.Token;

            // Wait until all downloads are complete
            Task.WaitAll(mDownloadTasks.ToArray(), cancellationToken);
            // And wait one more second to give the OS time to finish up things
            Task.Delay(TimeSpan.FromSeconds(1)).Wait(cancellationToken);

            // Only items that were queued for download get a refresh notice.
            foreach (var item in result.ProcessedItems.Except(result.IgnoredItems))
            {
                cancellationToken.ThrowIfCancellationRequested();
                Native.GeneralNative.SHChangeNotifyWithPath(Native.GeneralNative.SHCNE.UPDATEITEM, Native.GeneralNative.SHCNF.FLUSH, item.Id);
            }
        }

        /// <summary>
        /// Creates the enumerable.
        /// </summary>
        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItemAndProvider> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItemAndProvider>> progress, System.Threading.CancellationToken cancellationToken)
        {
            // This enumerable is given the pairs of provider and path, so each item carries the
            // provider that Execute uses.
            return new OnDemandOnlineOnlyTopDownFileSystemEnumerable(null, mVirtualPathsWithProvider, new RecursiveEnumerableContext(), progress, cancellationToken);
        }
    }
}
