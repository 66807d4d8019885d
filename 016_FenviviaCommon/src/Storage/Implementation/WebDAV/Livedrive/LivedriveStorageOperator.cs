using System.Collections.Generic;
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Livedrive
{
    /// <summary>
    /// Operator for Livedrive. It reuses the WebDAV base and only declares which operations are
    /// permitted.
    /// </summary>
    public class LivedriveStorageOperator : AbstractWebDAVStorageOperator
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

        public LivedriveStorageOperator(LivedriveStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => "LivedriveStorage";

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            return _allowedOperations.Contains(operation);
        }
    }
}
