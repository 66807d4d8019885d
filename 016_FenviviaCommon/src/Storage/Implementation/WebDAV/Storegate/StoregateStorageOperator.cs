/*
 * Binds a Storegate authenticator to the shared WebDAV operator base, giving the Storegate root
 * name and a fixed list of permitted operations. It also replaces directory copying with the
 * base's recursive copy helper.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Storegate
{
    public class StoregateStorageOperator : AbstractWebDAVStorageOperator
    {
        /// <summary>
        /// Seven permitted operations; IsOperationAllowed returns false for every other value.
        /// </summary>
        private readonly List<StorageOperations> _allowedOperations = new List<StorageOperations>()
        {
            StorageOperations.CheckOnlineConnected,
            StorageOperations.CopyFolder,
            StorageOperations.CopyFile,
            StorageOperations.MoveFile,
            StorageOperations.MoveFolder,
            StorageOperations.RenameFile,
            StorageOperations.RenameFolder
        };

        public StoregateStorageOperator(StoregateStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => Constants.STOREGATE_ROOT_NAME;

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            // Simple membership test, e.g. CopyFolder gives true.
            bool isOperationAllowed = _allowedOperations.Contains(operation);
            return isOperationAllowed;
        }

        /// <summary>
        /// Forwards directory copies, with the same id, target parent and token, to the inherited
        /// copyRecursive helper.
        /// </summary>
        public override void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            copyRecursive(id, targetParentId, cancellationToken);
        }
    }
}
