using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.CloudMe
{
    /// <summary>
    /// Operator for CloudMe. It uses the shared WebDAV base and only decides which operations are
    /// permitted.
    /// </summary>
    public class CloudMeStorageOperator : AbstractWebDAVStorageOperator
    {
        /// <summary>
        /// Any operation missing from this list, including enum members added later, is reported as
        /// not allowed.
        /// </summary>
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

        public CloudMeStorageOperator(CloudMeStorageAuthenticator authenticator) : base(authenticator) { }

        public override string RootName => "CloudMeStorage";

        /// <summary>
        /// The answer depends only on the list above and does not contact the server.
        /// </summary>
        public override bool IsOperationAllowed(StorageOperations operation)
        {
            var allowed = _allowedOperations.Contains(operation);
            return allowed;
        }

        /// <summary>
        /// Sends folder copies through the base helper and passes the cancellation token along
        /// unchanged.
        /// </summary>
        public override void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            InternalCopyDirectory(id, targetParentId, cancellationToken);
        }
    }
}
