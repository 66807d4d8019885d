/*
 * Encrypts or decrypts entry names in a directory tree through the desktop client, with the
 * direction fixed at construction by the encrypt flag. The root is included, and each directory is
 * handled before its children. Prepare suspends the directory watcher of the root's desktop
 * location before the base preparation runs, and the Finished handler resumes that watcher and
 * then detaches itself. Execute makes one client call for the entry it is given and returns that
 * entry's id as it was passed in.
 */
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.DirectoryOperations;
using System;
using System.Threading;

namespace Rentevia.Desktop.DirectoryOperation
{
    public class CryptFilenamesDirectoryOperation : AbstractDirectoryOperation
    {
        private readonly RenteviaDesktop rentevia;
        private readonly bool encrypt;
        private readonly System.Collections.Generic.List<Core.IKeyHolder> permissionKeyHolders;

        /// <summary>
        /// Unlike the permissions operation, this constructor forwards an optional cancellation
        /// source to the base.
        /// </summary>
        public CryptFilenamesDirectoryOperation(string rootDirectoryId, RenteviaDesktop rentevia, System.Collections.Generic.List<Core.IKeyHolder> permissionKeyHolders, bool encrypt, IStorageOperator storage = null, CancellationTokenSource source = null) : base(rootDirectoryId, storage, source)
        {
            Context.IncludeRoot = true;
            Context.Order = RecursionOrder.PreOrder;

            this.rentevia = rentevia;
            this.permissionKeyHolders = permissionKeyHolders;
            this.encrypt = encrypt;

            Finished += OnFinished;
        }

        protected override void Prepare(IProgress<DirectoryOperationProgress> progress)
        {
            var rootDirectoryTreeNode = DesktopLocationManager.Instance.GetDesktopLocationObjectForVirtualPath(RootStorageEntryInfo.Id, true);
            // A null result from the lookup skips the suspend without stopping the operation.
            rootDirectoryTreeNode?.SuspendDirectoryWatcher();

            base.Prepare(progress);
        }

        private void OnFinished(object e, EventArgs n)
        {
            var rootDirectoryTreeNode = DesktopLocationManager.Instance.GetDesktopLocationObjectForVirtualPath(RootStorageEntryInfo.Id, true);
            rootDirectoryTreeNode?.ResumeDirectoryWatcher();

            // Removing the subscription keeps a later Finished event from resuming the watcher a
            // second time.
            Finished -= OnFinished;
        }

        public override string Execute(DirectoryOperationExecuteArgs args, CancellationToken cancellationToken)
        {
            // Since the traversal is pre-order, a parent directory's name is processed before any
            // of its children's names, in either direction.
            if (encrypt)
            {
                rentevia.EncryptFilename(args.StorageInfo.Id, cancellationToken);
            }
            else
            {
                rentevia.DecryptFilename(args.StorageInfo.Id, cancellationToken);
            }

            // This returns the id that was passed in, whatever change the name call made.
            return args.StorageInfo.Id;
        }
    }
}
