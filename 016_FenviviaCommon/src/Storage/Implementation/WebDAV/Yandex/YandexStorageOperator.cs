/*
 * Binds a Yandex authenticator to the shared WebDAV operator base, supplying the Yandex root name
 * and a fixed list of permitted operations.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Yandex
{
    public class YandexStorageOperator : AbstractWebDAVStorageOperator
    {
        /// <summary>
        /// Seven permitted operations; any other StorageOperations value is reported as not
        /// allowed.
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

        public YandexStorageOperator(YandexStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => Constants.YANDEX_ROOT_NAME;

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            // Membership test over the list, e.g. RenameFile gives true.
            bool isOperationAllowed = _allowedOperations.Contains(operation);
            return isOperationAllowed;
        }
    }
}
