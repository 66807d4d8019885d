/*
 * Binds a Smartdrive authenticator to the shared WebDAV operator base, supplying the Smartdrive
 * root name and a fixed list of permitted operations that IsOperationAllowed checks.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Smartdrive
{
    public class SmartdriveStorageOperator : AbstractWebDAVStorageOperator
    {
        /// <summary>
        /// Fixed set of seven operations; any StorageOperations value not listed here makes
        /// IsOperationAllowed return false.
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

        public SmartdriveStorageOperator(SmartdriveStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => Constants.SMARTDRIVE_ROOT_NAME;

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            // Membership test over the list, e.g. MoveFolder gives true and any unlisted operation
            // gives false.
            bool isOperationAllowed = _allowedOperations.Contains(operation);
            return isOperationAllowed;
        }
    }
}
