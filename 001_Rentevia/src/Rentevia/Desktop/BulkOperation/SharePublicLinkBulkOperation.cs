using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.UI.WPF;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using FileInfo = Rentevia.Core.Shareable.FileInfo;

namespace Rentevia.Desktop.BulkOperation
{
    /// <summary>
    /// Creates a secure public link for files in two steps: StartAsync asks the provider for each
    /// file's link (LocationService.PublicLinkFileInfoForFile), ProceedOrCancelAsync then hands the
    /// links to the app (LocationService.ShareSecurePublicLink). A file that fails stays in Errors.
    /// </summary>
    public class SharePublicLinkBulkOperation : AbstractBulkOperation<SharePublicLinkBulkOperation.Entry, SharePublicLinkBulkOperation.ErrorArgs>
    {
        private readonly FileSystem.LocationService mLocationService = BCApp.ServicesHolder.LocationService;
        private readonly List<Entry> mEntries;
        private readonly BulkOperationUIOptions mUIOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_PreparingLinkForX,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = false
        };
        private BulkOperationResult<Entry> mResult;
        private int mSharedEntriesCount;

        /// <summary>
        /// A file to share: its path and, once the provider gave it, its link.
        /// </summary>
        public class Entry
        {
            public Entry(PathDescriptor path)
            {
                Path = path;
            }

            public PathDescriptor Path { get; }

            public FileInfo FileInfo { get; set; }
        }

        /// <summary>
        /// A file that got no link.
        /// </summary>
        public class ErrorArgs : BulkOperationErrorArgs<Entry>
        {
            public Entry Item => ResponsibleItem;
        }

        /// <summary>
        /// Private: instances are built by CreateChainedOperation, which collects their errors.
        /// </summary>
        private SharePublicLinkBulkOperation(IList<string> virtualPaths) : base(null)
        {
            mEntries = virtualPaths.Select(path => new Entry(BCApp.ServicesHolder.PathConverterService.ToVirtualPath(path))).ToList();
        }

        public override BulkOperationUIOptions UIOptions => mUIOptions;

        /// <summary>
        /// The files that failed in the first step, in their order.
        /// </summary>
        public List<ErrorArgs> Errors { get; } = new List<ErrorArgs>();

        /// <summary>
        /// The files whose link did not reach the app: those that failed, or all when nothing was
        /// handed over.
        /// </summary>
        public int FailedEntriesCount => mEntries.Count - mSharedEntriesCount;

        /// <summary>
        /// The files' links go to the app through LocationService, which hands them to its delegate,
        /// the app.
        /// </summary>
        public static SharePublicLinkBulkOperation CreateChainedOperation(IList<string> virtualPaths, IRenteviaBaseDelegate app)
        {
            var operation = new SharePublicLinkBulkOperation(virtualPaths);
            // A failing file is skipped (the others still get their links) and kept for the caller.
            operation.Error += (sender, args) =>
            {
                args.Handling = BulkOperationErrorHandling.Skip;
                operation.Errors.Add(args);
            };
            return operation;
        }

        /// <summary>
        /// The first step, off the calling (UI) thread: a link for each file.
        /// </summary>
        public async Task StartAsync()
        {
            mResult = await Task.Run(() => Run());
        }

        /// <summary>
        /// Hands the links made to the app, with the mobile location of their files; when the first
        /// step did not go through or made no link, the operation is cancelled and nothing is shared.
        /// </summary>
        public Task ProceedOrCancelAsync()
        {
            var linkedEntries = mEntries.Where(entry => entry.FileInfo != null).ToList();
            if (mResult == null || mResult.Canceled || linkedEntries.Count == 0)
            {
                Cancel();
                return Task.CompletedTask;
            }

            return Task.Run(() =>
            {
                try
                {
                    // All files must lie in one mobile location (MobileLocationForPaths throws otherwise).
                    var mobileLocation = mLocationService.MobileLocationForPaths(CancellationTokenSource, linkedEntries.Select(entry => (IPathDescriptor)entry.Path).ToArray());
                    mLocationService.ShareSecurePublicLink(linkedEntries.Select(entry => entry.FileInfo).ToList(), mobileLocation, CancellationTokenSource.Token);
                    mSharedEntriesCount = linkedEntries.Count;
                }
                catch (Exception e)
                {
                    Log.PublicLink.Error("SharePublicLinkBulkOperation: the links could not be shared");
                    Log.PublicLink.Error(e);
                }
            });
        }

        protected override AbstractBulkEnumerable<Entry> CreateEnumerable(IProgress<BulkOperationProgress<Entry>> progress, CancellationToken cancellationToken)
        {
            return new BulkEnumerable<Entry>(mEntries);
        }

        /// <summary>
        /// Reads the file's key and name and asks the provider of its location for its link.
        /// </summary>
        protected override void Execute(Entry item, IProgress<AtomicProgress> progress, StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            var mobileLocation = mLocationService.MobileLocationForPaths(CancellationTokenSource, item.Path);
            item.FileInfo = mLocationService.PublicLinkFileInfoForFile(item.Path.Virtual.Absolute, mobileLocation, CancellationTokenSource);
        }
    }
}
