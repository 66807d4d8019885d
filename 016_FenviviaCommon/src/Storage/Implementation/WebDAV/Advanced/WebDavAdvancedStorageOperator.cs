using System.Collections.Generic;
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Advanced
{
    /// <summary>
    /// Operator for Advanced. It reuses the WebDAV base and only declares which operations are
    /// permitted.
    /// </summary>
    public class WebDavAdvancedStorageOperator : AbstractWebDAVStorageOperator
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

        public WebDavAdvancedStorageOperator(WebDavAdvancedStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => "WebDavAdvancedStorage";

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            return _allowedOperations.Contains(operation);
        }
    }
}
