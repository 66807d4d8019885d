/*
 * Wraps a remote file service's HTTP API behind the shared cloud storage operator contract, with
 * one request per operation. Each request method builds its URL by formatting a constant template
 * with the API endpoint and the relevant ids or names, then attaches the API key header and the
 * authenticator's authorization before running it through the inherited Execute. The existence
 * checks share one helper that reads the node's type string. The directory variants of move,
 * rename and delete reuse the file variants, so files and folders go through the same endpoints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using System.Threading;

namespace Fenvivia.Common.Storage.Implementation.Copy
{
    /// <summary>
    /// The constructor requires the service-specific authenticator, so every method can cast
    /// Authenticator back to CopyStorageAuthenticator to add its authorization.
    /// </summary>
    public class CopyStorageOperator : AbstractCloudStorageOperator
    {
        /// <summary>
        /// Supported StorageOperations.
        /// </summary>
        private readonly List<StorageOperations> _supportedOperations = new List<StorageOperations>(new StorageOperations[]
        {
            StorageOperations.CheckOnlineConnected,
            StorageOperations.RenameFolder,
            StorageOperations.RenameFile,
            StorageOperations.MoveFile,
            StorageOperations.MoveFolder
        });

        public CopyStorageOperator(CopyStorageAuthenticator authenticator) : base(authenticator)
        {
        }

        public override string RootId => Consts.CopyRootfolderId;
        public override string RootName => Consts.CopyRootfolderName;

        public override bool IsOperationAllowed(StorageOperations operation)
        {
            // Only the five operations in _supportedOperations report as allowed; any other value,
            // such as a type added to the enumeration later, returns false.
            return _supportedOperations.Contains(operation);
        }

        /// <summary>
        /// Uploads a local file into the folder referenced by the parent id.
        /// </summary>
        public override void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            var url = string.Format(Consts.UrlFilesystemBase, Consts.CopyApiEndpoint, parentId);
            // The file is posted into the folder given by parentId, and progress is passed to the
            // upload request for reporting.
            var httpRequest = new HttpUploadRequest(HttpMethod.POST, url, progress);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            var content = new FileContent(fileToUploadPath);
            // The single file part is wrapped in multipart content, which becomes the POST body.
            var multipartContent = new MultipartContent();
            multipartContent.AddContent(content);
            httpRequest.Content = multipartContent;
            Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Download a file from a remote location in the cloud storage to a local location in the file-system.
        /// </summary>
        public override void Download(IStorageEntryInfo file, string targetPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            // Downloads use the same item URL template as DeleteFile, and the request writes the
            // body to targetPath itself.
            var httpRequest = new HttpDownloadRequest(
                string.Format(Consts.UrlFileItemBase, Consts.CopyApiEndpoint, file.Id),
                targetPath, progress);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Gets the type of the specified node.
        /// </summary>
        /// <returns>A string containing the node type. Null if there's no such node.</returns>
        private string GetNodeInfo(string path, CancellationToken ct)
        {
            var url = string.Format(Consts.UrlFileItemDetails, Consts.CopyApiEndpoint, path);
            var httpRequest = new HttpRequest(HttpMethod.GET, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            httpRequest.AddHeader(Consts.HttpHeaderContentType,
                Consts.HttpHeaderContentTypeApplicationJson);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            var response = Execute(httpRequest, ct);
            // A 404 status is treated as "no such node" and returns null, which both FileExists
            // and DirectoryExists read as false.
            if ((int)response.StatusCode == 404)
            {
                return null;
            }
            // The response body is read as a flat string-to-string dictionary, and only the type
            // entry is returned. If that key is missing, the Dictionary indexer throws
            // KeyNotFoundException.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(
                ((StringContent)response.Content).ContentString)[Consts.CopyJsonKeyType];
        }

        public override bool FileExists(string id, CancellationToken cancellationToken)
        {
            var type = GetNodeInfo(id, cancellationToken);
            // This is true only when the type string equals the file value; folder-like types
            // return false here.
            return type != null && type == Consts.CopyValueFile;
        }

        public override bool DirectoryExists(string id, CancellationToken cancellationToken)
        {
            var type = GetNodeInfo(id, cancellationToken);
            // Several node kinds count as directories, not just plain folders. For example, a node
            // whose type equals CopyValueInbox makes this return true.
            return type != null && (type == Consts.CopyValueFolder || type == Consts.CopyValueRoot ||
                                    type == Consts.CopyValueCopy || type == Consts.CopyValueRoot ||
                                    type == Consts.CopyValueInbox || type == Consts.CopyValueShare);
        }

        /// <summary>
        /// The new location is built from the target parent plus the name that Path.GetFileName
        /// extracts from id. The item therefore keeps its current name and only changes parent.
        /// </summary>
        public override void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // Relocate the file
            var url = string.Format(Consts.UrlFileItemMove, Consts.CopyApiEndpoint, id,
                targetParentId, Path.GetFileName(id));
            var httpRequest = new HttpRequest(HttpMethod.PUT, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Folders are moved by the same PUT request as files.
        /// </summary>
        public override void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // Nothing needed to be done as the MoveFile method does the same thing for us.
            MoveFile(id, targetParentId, cancellationToken);
        }

        public override void RenameFile(string id, string name, CancellationToken cancellationToken)
        {
            // Rename the file.
            var url = string.Format(Consts.UrlFileItemRename, Consts.CopyApiEndpoint, id, name);
            // The new name is part of the formatted URL, so no request body is sent.
            var httpRequest = new HttpRequest(HttpMethod.PUT, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Folders are renamed by the same PUT request as files.
        /// </summary>
        public override void RenameDirectory(string id, string name, CancellationToken cancellationToken)
        {
            // Nothing needed to be done as the RenameFile method does the same thing for us.
            RenameFile(id, name, cancellationToken);
        }

        public override void DeleteFile(string id, CancellationToken cancellationToken)
        {
            var url = string.Format(Consts.UrlFileItemBase, Consts.CopyApiEndpoint, id);
            var httpRequest = new HttpRequest(HttpMethod.DELETE, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            Execute(httpRequest, cancellationToken);
        }

        public override void DeleteDirectory(string id, CancellationToken cancellationToken)
        {
            // Directories are removed with the same DELETE request on the item URL as files.
            DeleteFile(id, cancellationToken);
        }

        public override string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
        {
            string url = string.Format(Consts.UrlFilesystemMakeDirectory, Consts.CopyApiEndpoint, parentId, name);
            var httpRequest = new HttpRequest(HttpMethod.POST, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            // The id of the new folder is read from the id entry of the JSON response, and that id
            // is returned to the caller.
            return JsonConvert.DeserializeObject<Dictionary<string, string>>(
                ((StringContent)Execute(httpRequest, cancellationToken).Content).ContentString)[Consts.CopyJsonKeyId];
        }

        public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
        {
            // Children are listed through the same details URL that GetNodeInfo uses. Here the
            // full response is deserialized into a FileSystem with its Children.
            var url = string.Format(Consts.UrlFileItemDetails, Consts.CopyApiEndpoint, parentId);
            var httpRequest = new HttpRequest(HttpMethod.GET, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            httpRequest.AddHeader(Consts.HttpHeaderContentType, Consts.HttpHeaderContentTypeApplicationJson);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            var response = Execute(httpRequest, cancellationToken);
            var rootFolder = JsonConvert.DeserializeObject<FileSystem>(((StringContent)response.Content).ContentString);
            var result = new List<StorageEntryInfo>();
            foreach (var child in rootFolder.Children)
            {
                // This uses the same set of folder-like kinds as DirectoryExists. For example, a
                // child of type Share becomes a folder entry.
                var isFolder = child.Type == FileSystemType.Dir || child.Type == FileSystemType.Root ||
                               child.Type == FileSystemType.Copy || child.Type == FileSystemType.Inbox ||
                               child.Type == FileSystemType.Share;
                var modifiedTime = child.LastModified;
                // The service's last-sync time is used as the creation time.
                var createdTime = child.DateLastSynced;
                // LastModified fills both the last-modified and the modified arguments of
                // StorageEntryInfo.
                var lastModifiedTime = modifiedTime;
                // Every child records parentId as its parent, and all entries get
                // FileAttributes.Normal.
                result.Add(new StorageEntryInfo(parentId, child.Id, child.Name, child.Size,
                    lastModifiedTime, createdTime, modifiedTime, isFolder, FileAttributes.Normal));
            }
            return result;
        }

        public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            var url = string.Format(Consts.UrlOwnUser, Consts.CopyApiEndpoint);
            var httpRequest = new HttpRequest(HttpMethod.GET, url);
            httpRequest.AddHeader(Consts.HttpHeaderCopyApiKey, Consts.CopyApiKey);
            httpRequest.AddHeader(Consts.HttpHeaderContentType, Consts.HttpHeaderContentTypeApplicationJson);
            ((CopyStorageAuthenticator)Authenticator).AddAuthorization(httpRequest);
            var response = Execute(httpRequest, cancellationToken);
            var user = JsonConvert.DeserializeObject<User>(
                ((StringContent)response.Content).ContentString);
            // The display name comes from the first and last name through CopyUserFormatTemplate.
            // The total and used quota come from the user's Storage object.
            var accountInfo = new StorageAccountInfo
            {
                Id = user.Id,
                DisplayName = string.Format(Consts.CopyUserFormatTemplate, user.FirstName, user.LastName),
                QuotaTotal = user.Storage.Quota,
                QuotaUsed = user.Storage.Used,
            };
            return accountInfo;
        }
    }
}
