/*
 * Walks one or more virtual root paths top-down and sets the permissions of each encrypted item to
 * the given key holders. When the operation is built, it asks the encryption service for a single
 * key holder for the current user. During Execute, that holder and the full key holder list are
 * compared with the item's current permission ids, and items that already match are skipped.
 * Prepare suspends the desktop location directory watcher for each root, and BeforeFinished
 * resumes it, so the permission writes happen while watching is paused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;

namespace Rentevia.Desktop.BulkOperation
{
    public class ChangePermissionsBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        /// <summary>
        /// Services are read from BCApp.ServicesHolder when the instance is created, so they must
        /// be set up before the operation is built.
        /// </summary>
        private readonly IFileSystemService fileSystemService = BCApp.ServicesHolder.FileSystemService;
        private readonly IUserManagementService userManagementService = BCApp.ServicesHolder.UserManagementService;
        private readonly FileSystem.LocationService locationService = BCApp.ServicesHolder.LocationService;
        private readonly IEncryptionService encryptionService = BCApp.ServicesHolder.EncryptionService;
        private readonly IList<string> rootItemFullPaths;
        private readonly List<IKeyHolder> keyHolders;
        private readonly IKeyHolder singleAssociatedKeyHolder;
        private readonly BulkOperationUIOptions uiOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_ChangingPermissionsOfX,
            DisplayModifyWarning = true,
            DisplaySyncWarningOnSuccess = true
        };
        public override BulkOperationUIOptions UIOptions { get { return uiOptions; } }

        public ChangePermissionsBulkOperation(string rootItemFullPath, List<IKeyHolder> keyHolders) : this(new List<string> { rootItemFullPath }, keyHolders) { }

        public ChangePermissionsBulkOperation(IList<string> rootItemFullPaths, List<IKeyHolder> keyHolders) : base(null)
        {
            this.rootItemFullPaths = rootItemFullPaths;
            // Copies the caller's list, so later changes to it do not alter the ids compared in
            // Execute.
            this.keyHolders = new List<IKeyHolder>(keyHolders);
            // Non-null when the encryption service finds a single key holder for the current user
            // among keyHolders. A null value makes root items take the shortcut in Execute.
            this.singleAssociatedKeyHolder = this.encryptionService.GetSingleKeyHolder(this.userManagementService.CurrentUser, keyHolders);
        }

        protected override AbstractBulkEnumerable<StorageEntryInfoWithRootItem> CreateEnumerable(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            var context = new RecursiveEnumerableContext();
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, rootItemFullPaths, context, progress, cancellationToken);
        }

        protected override void Prepare(IProgress<BulkOperationProgress<StorageEntryInfoWithRootItem>> progress, System.Threading.CancellationToken cancellationToken)
        {
            foreach (var rootItemFullPath in rootItemFullPaths)
            {
                // A root with no valid desktop location is skipped by the null-conditional call.
                DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(rootItemFullPath)?.SuspendDirectoryWatcher();
            }
        }

        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            foreach (var rootItemFullPath in rootItemFullPaths)
            {
                DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(rootItemFullPath)?.ResumeDirectoryWatcher();
            }
        }

        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            // skip any non-encrypted items (if we are in a non-encrypted folder)
            if (!fileSystemService.IsEncryptedItem(item.Id))
                return;

            // if root item, add all key holders
            if (item.IsRootItem && singleAssociatedKeyHolder == null)
            {
                locationService.SetPermissions(item.Id, keyHolders, cancellationToken);
                return;
            }

            // The order of the ids matters for the comparisons below.
            var accessIds = fileSystemService.GetPermissionIds(item.Id, false).Keys.ToList();

            if (singleAssociatedKeyHolder != null)
            {
                // An item whose only permission id is the single associated holder's id is left
                // unchanged.
                if (accessIds.SequenceEqual(new List<string>() { singleAssociatedKeyHolder.Id }))
                {
                    return;
                }
            }

            // SequenceEqual is order-sensitive. For example, current ids [A, B] with key holders
            // [B, A] do not match, so the item is written again.
            if (accessIds.SequenceEqual(keyHolders.Select(x => x.Id).ToList()))
            {
                return;
            }

            locationService.SetPermissions(item.Id, keyHolders, cancellationToken);
        }
    }
}
