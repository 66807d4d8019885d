/*
 * Operations on a remote storage whose entries are addressed by string ids, not paths. It is
 * linked both ways with IStorageAuthenticator: this interface exposes Authenticator, and the
 * authenticator exposes Operator. Every method except IsOperationAllowed takes a
 * CancellationToken. Upload and Download also report progress as long values through
 * IProgress<long>. Callers can check a StorageOperations value with IsOperationAllowed before
 * attempting that kind of operation, and can turn a path into an entry with
 * GetStorageEntryInfoFromPath.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.Declaration
{
    public interface IStorageOperator
    {
        IStorageAuthenticator Authenticator { get; set; }

        string RootId { get; set; }

        string RootName { get; }

        bool IsOperationAllowed(StorageOperations operation);

        /// <summary>
        /// Takes a local file path together with both an existing id and a parent id, and returns
        /// nothing.
        /// </summary>
        void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken);

        /// <summary>
        /// Unlike the other per-entry methods, this takes an IStorageEntryInfo object rather than
        /// an id.
        /// </summary>
        void Download(IStorageEntryInfo file, string targetPath, IProgress<long> progress, CancellationToken cancellationToken);

        bool FileExists(string id, CancellationToken cancellationToken);

        bool DirectoryExists(string id, CancellationToken cancellationToken);

        void CopyFile(string id, string targetParentId, CancellationToken cancellationToken);

        /// <summary>
        /// Same as the overload above, but it also receives a name for the copy.
        /// </summary>
        void CopyFile(string id, string targetParentId, string desiredName, CancellationToken cancellationToken);

        void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken);

        void MoveFile(string id, string targetParentId, CancellationToken cancellationToken);

        void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken);

        void RenameFile(string id, string name, CancellationToken cancellationToken);

        void RenameDirectory(string id, string name, CancellationToken cancellationToken);

        void DeleteFile(string id, CancellationToken cancellationToken);

        void DeleteDirectory(string id, CancellationToken cancellationToken);

        /// <summary>
        /// This is the only mutating method that returns a value, a string.
        /// </summary>
        string CreateDirectory(string parentId, string name, CancellationToken cancellationToken);

        StorageEntryInfo GetMetadata(string id, CancellationToken cancellationToken);

        List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken);

        StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken);

        StorageEntryInfo GetStorageEntryInfoFromPath(string path, CancellationToken cancellationToken);

        string GetPublicLink(string id, CancellationToken cancellationToken);
    }
}
