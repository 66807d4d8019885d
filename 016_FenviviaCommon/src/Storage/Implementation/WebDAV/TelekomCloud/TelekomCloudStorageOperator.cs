using System.Collections.Generic;
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.TelekomCloud
{
    /// <summary>
    /// TelekomCloud.de implementation of IStorageOperator interface.
    /// </summary>
    public class TelekomCloudStorageOperator : AbstractWebDAVStorageOperator
    {
        /// <summary>
        /// The list of allowed operations matches the SkyDrive set, differing only in the order of
        /// the copy entries.
        /// </summary>
        private readonly List<StorageOperations> _operationList = new List<StorageOperations>
        {
            StorageOperations.CheckOnlineConnected,
            StorageOperations.CopyFolder,
            StorageOperations.CopyFile,
            StorageOperations.MoveFile,
            StorageOperations.MoveFolder,
            StorageOperations.RenameFile,
            StorageOperations.RenameFolder
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="TelekomCloudStorageOperator"/> class.
        /// </summary>
        /// <param name="authenticator">The authenticator.</param>
        public TelekomCloudStorageOperator(TelekomCloudStorageAuthenticator authenticator) : base(authenticator)
        {

        }

        /// <summary>
        /// Gets the name of the root.
        /// </summary>
        /// <value>The name of the root.</value>
        public override string RootName
        {
            get { return "TelekomCloud"; }
        }

        /// <summary>
        /// Determines whether this storage operator is allowed to perform to operation specified by operation.
        /// </summary>
        /// <param name="operation">The operation.</param>
        /// <returns><c>true</c> if this storage operator is allowed to perform the given operation; otherwise, <c>false</c>.</returns>
        public override bool IsOperationAllowed(StorageOperations operation)
        {
            return _operationList.Contains(operation);
        }
    }
}
