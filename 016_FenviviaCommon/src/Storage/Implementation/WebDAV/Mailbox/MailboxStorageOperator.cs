/*
 * Carries out Mailbox storage operations through the shared WebDAV operator base. It contributes a
 * root name and a fixed list of allowed operations. IsOperationAllowed checks requests against
 * that list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Implementation.WebDAV.Mailbox
{
    public class MailboxStorageOperator : AbstractWebDAVStorageOperator
    {
        /// <summary>
        /// Only these seven operations are reported as allowed.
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

        public MailboxStorageOperator(MailboxStorageAuthenticator authenticator) : base(authenticator)
        { }

        public override string RootName => "MailboxStorage";

        /// <summary>
        /// Checks the operation against _allowedOperations. Anything not in the list returns false.
        /// </summary>
        public override bool IsOperationAllowed(StorageOperations operation)
        {
            var allowed = _allowedOperations.Contains(operation);
            return allowed;
        }
    }
}
