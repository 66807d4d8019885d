/*
 * Applies a list of permission key holders to a directory tree through the desktop client, with
 * the root included and each directory handled before its children. Prepare suspends the directory
 * watcher of the root's desktop location before the base preparation runs. The Finished handler
 * looks that location up again, resumes its watcher and then detaches itself. As a result, the
 * watcher stays paused from Prepare until Finished.
 */
using Rentevia.Core;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.DirectoryOperations;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Desktop.DirectoryOperation
{
    public class ChangePermissionsDirectoryOperation : AbstractDirectoryOperation
    {
        private readonly RenteviaDesktop rentevia;
        private readonly List<IKeyHolder> permissionKeyHolders;

        /// <summary>
        /// The base receives null as its cancellation source, and the key holder list is stored by
        /// reference rather than copied.
        /// </summary>
        public ChangePermissionsDirectoryOperation(string rootDirectoryId, RenteviaDesktop rentevia, List<IKeyHolder> permissionKeyHolders, IStorageOperator storage = null) : base(rootDirectoryId, storage, null)
        {
            Context.IncludeRoot = true;
            Context.Order = RecursionOrder.PreOrder;

            this.rentevia = rentevia;
            this.permissionKeyHolders = permissionKeyHolders;

            Finished += OnFinished;
        }

        protected override void Prepare(IProgress<DirectoryOperationProgress> progress)
        {
            var rootDirectoryTreeNode = DesktopLocationManager.Instance.GetDesktopLocationObjectForVirtualPath(RootStorageEntryInfo.Id, true);
            // On a null lookup result the suspend step is skipped, and the operation still
            // proceeds.
            rootDirectoryTreeNode?.SuspendDirectoryWatcher();

            base.Prepare(progress);
        }

        private void OnFinished(object e, EventArgs n)
        {
            var rootDirectoryTreeNode = DesktopLocationManager.Instance.GetDesktopLocationObjectForVirtualPath(RootStorageEntryInfo.Id, true);
            rootDirectoryTreeNode?.ResumeDirectoryWatcher();

            // Detaching here makes this handler run at most once for each subscription made by the
            // constructor.
            Finished -= OnFinished;
        }

        public override string Execute(DirectoryOperationExecuteArgs args, CancellationToken cancellationToken)
        {
            rentevia.SetPermissions(args.StorageInfo.Id, permissionKeyHolders, cancellationToken);

            // The id passed in is returned unchanged after the permissions are set.
            return args.StorageInfo.Id;
        }
    }
}
