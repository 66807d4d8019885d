using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Assets.Strings;
using Rentevia.Core;
using Fenvivia.Common.Storage.BulkOperation;
using Fenvivia.Common.Storage.BulkOperation.BulkEnumerables;
using Fenvivia.Common.Storage.BulkOperation.Helper;
using Rentevia.Core.UserManagement;

namespace Rentevia.Desktop.BulkOperation
{
    /// <summary>
    /// Checks permissions with optional automatical fixing.
    /// </summary>
    public class CheckPermissionsBulkOperation : AbstractBulkOperation<StorageEntryInfoWithRootItem, FilesystemBulkOperationErrorArgs<StorageEntryInfoWithRootItem>>
    {
        /// <summary>
        /// Absolute path of the root item to start recursive enumeration.
        /// </summary>
        private readonly string mRootItemFullPath;

        /// <summary>
        /// Permission IDs of current user's key holders.
        /// </summary>
        private readonly List<string> mCurrentUserKeyHolders;
        
        /// <summary>
        /// Provides filesystem related functionality.
        /// </summary>
        private readonly IFileSystemService mFileSystemService = Rentevia.UI.WPF.BCApp.ServicesHolder.FileSystemService;

        /// <summary>
        /// Provides encryption related functionality.
        /// </summary>
        private readonly IEncryptionService mEncryptionService = Rentevia.UI.WPF.BCApp.ServicesHolder.EncryptionService;

        /// <summary>
        /// Provides user management related functionality.
        /// </summary>
        private readonly IUserManagementService mUserManagementService = Rentevia.UI.WPF.BCApp.ServicesHolder.UserManagementService;

        /// <summary>
        /// Key holder id of the key holder which is referenced by the current user.
        /// This key holder is the source which will be use to fix permissions automatically.
        /// </summary>
        private readonly string mUserKeyHolderId;

        /// <summary>
        /// UI / UX options.
        /// </summary>
        private readonly BulkOperationUIOptions mUIOptions = new BulkOperationUIOptions
        {
            ProgressDescription = SecStrings.BUSY_CheckingPermissionsOfX,
            FutureHandlingMessage = SecStrings.MSG_WeFoundXInconsistenciesContinueToFix,
            DisplayModifyWarning = false,
            DisplaySyncWarningOnSuccess = true
        };

        /// <summary>
        /// Creates an instance of this Bulk Operation.
        /// </summary>
        /// <param name="rootItemFullPath">Absolute path of the root item to start recursive enumeration.</param>
        /// <param name="keyHolders">A list of key holders which will be used to fix permissions.</param>
        public CheckPermissionsBulkOperation(string rootItemFullPath, List<IKeyHolder> keyHolders) : base(null)
        {
            mRootItemFullPath = rootItemFullPath;
            // Only the IDs are kept, in the order given; the later comparison with SequenceEqual
            // is order-sensitive, so the same holders in a different order count as inconsistent.
            mCurrentUserKeyHolders = keyHolders.Select(x => x.Id).ToList();
            // Null when no single key holder can be picked for the current user; Execute then
            // treats every encrypted root item as needing future handling.
            mUserKeyHolderId = mEncryptionService.GetSingleKeyHolder(mUserManagementService.CurrentUser, keyHolders)?.Id;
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
            // Only the single root path is enumerated; the null first argument and the fresh
            // context mean nothing is shared with earlier runs.
            return new TopDownFilesystemSnapshotEnumerable<StorageEntryInfoWithRootItem>(null, new List<string> { mRootItemFullPath }, recursiveEnumerableContext, progress, cancellationToken);
        }

        /// <summary>
        /// Called once for every item.
        /// </summary>
        protected override void Execute(StorageEntryInfoWithRootItem item, IProgress<AtomicProgress> progress, System.Text.StringBuilder processLog, int retryAttempts, System.Threading.CancellationToken cancellationToken)
        {
            // skip everything which isn't inside a Rentevia container
            if (!mFileSystemService.IsEncryptedItem(item.Id))
            {
                // Plain items are returned from without an exception, so they are never listed as
                // inconsistent.
                return;
            }

            // cannot fix root permission without access to current user's key holder
            if (item.IsRootItem && mUserKeyHolderId == null)
            {
                // Thrown before the permission IDs are read, so an encrypted root item is reported
                // even if its current permissions would match the key holder list.
                throw new RequiresFutureHandling();
            }

            // get permission ids of item
            var itemPermissionIds = mFileSystemService.GetPermissionIds(item.Id, false).Keys.ToList();
            
            // When a user key holder exists, exactly that one ID is accepted as correct; otherwise
            // only the full key holder list is accepted.
            if (mUserKeyHolderId != null)
            {
                // check if permissions are already correct
                if (itemPermissionIds.SequenceEqual(new List<string> { mUserKeyHolderId }))
                {
                    // A list with extra or duplicate IDs does not match, because SequenceEqual
                    // compares length and order.
                    return;
                }
            }

            // check if permissions already contains current user's key holders
            if (itemPermissionIds.SequenceEqual(mCurrentUserKeyHolders))
            {
                // With an empty key holder list, only an item with no permission IDs matches here.
                return;
            }

            // item has incorrect permission => report as item requiring future handling
            throw new RequiresFutureHandling();
        }

        /// <summary>
        /// Lifecycle event of a Bulk Operation.
        /// This method is called before a operation finishes (syncer starts, user message is shown) or gets suspended (because of running into <see cref="RequiresFutureHandling"/>).
        /// </summary>
        protected override void BeforeFinished(BulkOperationResult<StorageEntryInfoWithRootItem> result)
        {
            // append inconsistent items to process log
            if (result.ItemsRequiringFutureHandling.Any())
            {
                // Only written when at least one item was flagged, so a consistent tree leaves the
                // process log untouched.
                result.ProcessLog.AppendLine(SecStrings.LAB_ItemsWithInconsistentPerms); 
                // One absolute path per line, in the order the items were flagged.
                result.ProcessLog.AppendLine(string.Join(Environment.NewLine, result.ItemsRequiringFutureHandling.Select(x => x.Id)));
            }

            // use items requiring future handling as 'target items' in order to fix
            Enumerable = new BulkEnumerable<StorageEntryInfoWithRootItem>(result.ItemsRequiringFutureHandling);
        }
    }
}
