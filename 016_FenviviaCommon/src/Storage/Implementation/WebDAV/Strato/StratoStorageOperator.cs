using System.Collections.Generic;
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Strato
{
    /// <summary>
    /// Operator for Strato. It reuses the WebDAV base and only declares which operations are
    /// permitted.
    /// </summary>
    public class StratoStorageOperator : AbstractWebDAVStorageOperator
    {
        private readonly List<StorageOperations> _allowedOperations = new List<StorageOperations>
        {
            StorageOperations.CheckOnlineConnected,
            StorageOperations.CopyFolder,
            StorageOperations.CopyFile,
            StorageOperations.MoveFile,
            StorageOperations.MoveFolder,
            StorageOperations.RenameFile,
            StorageOperations.RenameFolder
        };

        public StratoStorageOperator(StratoStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => "StratoStorage";

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            return _allowedOperations.Contains(operation);
        }
    }
}
