/*
 * Encrypts or decrypts the names of items found beneath a list of root virtual paths, one item at
 * a time. CreateEnumerable walks a top-down snapshot of the entries under those roots. Prepare
 * suspends the directory watchers of the roots' desktop locations, and BeforeFinished resumes
 * them. Execute renames each item in turn.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class CryptItemNamesBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        private readonly RenteviaDesktopApp rentevia;
        /// <summary>
        /// True selects name encryption and false selects decryption, both for the progress text
        /// and for the call made in Execute.
        /// </summary>
        private readonly bool encrypt;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IList<string> rootItemAbsoluteVirtualPaths;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly BulkOperationUIOptions uiOptions;

        public CryptItemNamesBulkOperation(IList<string> rootItemAbsoluteVirtualPaths, RenteviaDesktopApp rentevia, bool encrypt, CancellationTokenSource cancellationTokenSource = null) : base(cancellationTokenSource)
        {
            this.rootItemAbsoluteVirtualPaths = rootItemAbsoluteVirtualPaths;
            this.rentevia = rentevia;
            this.encrypt = encrypt;
            // Built once in the constructor, so the progress description stays fixed for the
            // lifetime of the operation.
            this.uiOptions = new BulkOperationUIOptions
            {
                ProgressDescription = this.encrypt ? SecStrings.BUSY_EncryptingFilenameOfX : SecStrings.BUSY_DecryptingFilenameOfX,
                DisplayModifyWarning = true,
                DisplaySyncWarningOnSuccess = true,
            };
        }

        private IList<string> GetRootItemAbsoluteVirtualPaths()
        {
            return this.rootItemAbsoluteVirtualPaths;
        }

        [NotNull]
        public override BulkOperationUIOptions UIOptions
        {
            get { return this.uiOptions; }
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            var context = new RecursiveEnumerableContext();
            // The cast gives the null storage operator argument a static type. The root path list
            // is handed over unchanged.
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>((LocalStorageOperator)null, GetRootItemAbsoluteVirtualPaths(), context, progress, cancellationToken);
        }

        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            // suspend file system watchers on selected items
            foreach (var rootItemAbsoluteVirtualPathForItem in this.GetRootItemAbsoluteVirtualPaths())
            {
                // A root whose path resolves to no valid desktop location is skipped, so no
                // watcher is suspended for it.
                var virtualPathInfo = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(rootItemAbsoluteVirtualPathForItem);
                if (virtualPathInfo == null)
                    continue;

                virtualPathInfo.SuspendDirectoryWatcher();
            }
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            foreach (var rootItemAbsoluteVirtualPathForItem in this.GetRootItemAbsoluteVirtualPaths())
            {
                // Uses the same lookup as Prepare, so a watcher is resumed only for a root that
                // still resolves to a location here.
                var virtualPathInfo = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(rootItemAbsoluteVirtualPathForItem);
                if (virtualPathInfo == null)
                    continue;

                virtualPathInfo.ResumeDirectoryWatcher();
            }
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            // Items that FileSystemService does not report as encrypted are left unchanged but
            // still reported as one finished operation. This way progress advances by exactly one
            // for every item either way.
            var whitelisted = !rentevia.FileSystemService.IsEncryptedItem(item.Id);

            if (whitelisted)
            {
                progress.Report(new AtomicProgress { AtomicOperationsDeltaSinceLastCall = 1 });
                return;
            }

            // The encrypt flag chooses the direction, and the cancellation token is passed on to
            // the rename call.
            if (encrypt)
                rentevia.EncryptFilename(item.Id, cancellationToken);
            else
                rentevia.DecryptFilename(item.Id, cancellationToken);

            progress.Report(new AtomicProgress { AtomicOperationsDeltaSinceLastCall = 1 });
        }
    }
}
