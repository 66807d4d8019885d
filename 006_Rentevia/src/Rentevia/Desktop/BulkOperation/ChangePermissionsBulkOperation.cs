/*
 * Bulk operation that sets the permissions of encrypted entries under one or more root paths to a
 * given set of key holders. The base class drives the run: Prepare suspends the directory watcher
 * of each root's desktop location, CreateEnumerable walks a filesystem snapshot of the roots,
 * Execute is called per entry, and BeforeFinished resumes the same watchers. Execute skips
 * unencrypted entries. Except for roots when no own key holder is found, it also skips entries
 * whose permissions already match, and it calls SetPermissions on the rest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Locations;
using Rentevia.Encryption;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class ChangePermissionsBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        private readonly RenteviaDesktopApp _rentevia;
        private readonly IList<string> _rootItemFullPaths;

        private readonly BulkOperationUIOptions _uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_ChangingPermissionsOfX,
            DisplayModifyWarning = true,
            DisplaySyncWarningOnSuccess = true,
        };
        [NotNull]
        private readonly List<IKeyHolder> _keyHolders;
        [CanBeNull]
        private readonly IKeyHolder _ownKeyHolder;

        public ChangePermissionsBulkOperation(string rootItemFullPath, RenteviaDesktopApp rentevia, [NotNull] List<IKeyHolder> keyHolders) : this(new List<string>() { rootItemFullPath }, rentevia, keyHolders)
        {
        }

        public ChangePermissionsBulkOperation(IList<string> rootItemFullPaths, RenteviaDesktopApp rentevia, [NotNull] List<IKeyHolder> keyHolders) : base((CancellationTokenSource)null)
        {
            _rootItemFullPaths = rootItemFullPaths;
            _rentevia = rentevia;
            // The list is copied, so later changes to the caller's list do not alter what this
            // operation applies.
            this._keyHolders = new List<IKeyHolder>(keyHolders);
            // May be null, and Execute relies on that to choose how root items are handled.
            this._ownKeyHolder = EncryptionService.Instance.GetSingleKeyHolder(this._rentevia.LegacyCore.CurrentUser, keyHolders);
        }

        [NotNull]
        public override BulkOperationUIOptions UIOptions => _uiOptions;

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            var recursiveEnumerableContext = new RecursiveEnumerableContext();
            AbstractBulkEnumerable<StorageEntryInfoWithRootItem> enumerable = new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, this._rootItemFullPaths, recursiveEnumerableContext, progress, cancellationToken);

            return enumerable;
        }

        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, CancellationToken cancellationToken)
        {
            // Roots with no valid desktop location are skipped; BeforeFinished repeats the same
            // lookup, so it resumes the watchers suspended here as long as the lookup gives the
            // same result both times.
            foreach (var rootItemFullPath in this._rootItemFullPaths)
            {
                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(rootItemFullPath);
                if (desktopLocation == null)
                {
                    continue;
                }
                desktopLocation.SuspendDirectoryWatcher();
            }
        }
        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            foreach (var rootItemFullPath in this._rootItemFullPaths)
            {
                var desktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(rootItemFullPath);
                if (desktopLocation == null)
                {
                    continue;
                }
                desktopLocation.ResumeDirectoryWatcher();
            }
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, CancellationToken cancellationToken)
        {
            // Only encrypted entries carry permissions to change here, so others return without
            // any call.
            if (!this._rentevia.FileSystemService.IsEncryptedItem(item.Id))
            {
                return;
            }

            if (item.IsRootItem)
            {
                // we only want to adjust permissions on the currently effective keyholders, but not inherit any new permissions in case shared ancestor folders changed
                if (this._ownKeyHolder == null)
                {
                    // With no own key holder, a root item gets the full key holder list set
                    // without its current permissions being compared first.
                    this._rentevia.SetPermissions(item.Id, this._keyHolders, cancellationToken);
                    return;
                }
            }

            // Collects current permission ids in the order the returned dictionary yields them,
            // which matters because both checks below use SequenceEqual.
            var perms = this._rentevia.FileSystemService.GetPermissionIds(item.Id, false).Keys.ToList();

            // already has exclusive permission
            if (this._ownKeyHolder != null && perms.SequenceEqual(new List<string>() { this._ownKeyHolder.Id }))
            {
                return;
            }

            // has exactly the same permissions
            if (perms.SequenceEqual(this._keyHolders.Select(kh => kh.Id).ToList()))
            {
                return;
            }

            // Reached by any encrypted non-root entry, or by a root when an own key holder exists,
            // whose permissions match neither case above.
            this._rentevia.SetPermissions(item.Id, this._keyHolders, cancellationToken);
        }
    }
}
