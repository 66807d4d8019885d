using System;
using System.Collections.Generic;
using System.Net;
using System.Threading;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.Declaration
{
    /// <summary>
    /// <c>AbstractCloudStorageOperator</c> is a helper class to implement operator classes
    /// for public cloud storage providers like Microsoft OneDrive. It combines common 
    /// operations to handle authentication and authorization.
    /// If a request is send and the server response has a 401 status code, the authenticator 
    /// object automatically refreshes the security token to resubmit the request with the 
    /// newly acquired security token.
    /// </summary>
    /// <remarks>
    /// Implement the abstract methods to add cloud storage provider specific features like 
    /// retrieving account information.
    /// </remarks>

    public abstract class AbstractCloudStorageOperator : IStorageOperator
    {
        private IHttpClient _httpClient;
        private IHttpClient _uploadHttpClient;
        private IStorageAuthenticator _authenticator;


        /// <summary>
        /// The constructor takes the abstract base type, not the interface, because Execute casts
        /// Authenticator back to AbstractCloudStorageAuthenticator to refresh and re-sign requests.
        /// </summary>
        protected AbstractCloudStorageOperator(AbstractCloudStorageAuthenticator authenticator)
        {
            // Both clients are created here and can be replaced through the protected setters
            // before the first Execute call.
            HttpClient = new HttpClient(null, false);
            UploadHttpClient = new UploadHttpClient(null);
            // Authenticator can be reassigned later, but Execute casts it, so any replacement must
            // also derive from AbstractCloudStorageAuthenticator or the cast throws
            // InvalidCastException.
            Authenticator = authenticator;
        }

        /// <summary>
        /// Returns the storage operators root id. If no root directory was set <c>null</c>
        /// is returned.
        /// </summary>
        public virtual string RootId { get; set; }

        /// <summary>
        /// Returns the storage operators root name. If no root directory was set <c>null</c>
        /// is returned.
        /// </summary>
        public abstract string RootName { get; }

        /// <summary>
        /// Http client which is used on regular requests.
        /// </summary>
        protected IHttpClient HttpClient { set { _httpClient = value; } }
        /// <summary>
        /// Http client which is used on upload requests.
        /// </summary>
        protected IHttpClient UploadHttpClient { set { _uploadHttpClient = value; } }

        /// <summary>
        /// Returns the authentication provider object being used by this storage operator.
        /// </summary>
        public IStorageAuthenticator Authenticator { get { return _authenticator; } set { _authenticator = value; } }

        /// <summary>
        /// Retrieves account information for the account owner, like the 
        /// account quotation, from the cloud storage service.
        /// </summary>
        /// <param name="cancellationToken">The token to observe.</param>
        /// <returns>The storage account information.</returns>
        public abstract StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken);

        /// <summary>
        /// Executes an HTTP request method.
        /// </summary>
        /// <param name="request">Request message to invoke against the cloud storage server.</param>
        /// <param name="cancellationToken">The token to observe.</param>
        /// <returns>Response object containing the response message from the cloud storage service server.</returns>
        protected virtual HttpResponse Execute(HttpRequest request, CancellationToken cancellationToken)
        {
            // Cancellation is checked before and after each network call, so a cancelled token
            // never starts a request and a late result is discarded.
            cancellationToken.ThrowIfCancellationRequested();

            // Upload requests go to the upload client, and everything else goes to the regular
            // client.
            var response = request is HttpUploadRequest
                ? _uploadHttpClient.Execute(request, cancellationToken)
                : _httpClient.Execute(request, cancellationToken);

            cancellationToken.ThrowIfCancellationRequested();

            // A 401 gets exactly one refresh and resend; a second 401 is not retried again and
            // falls through to HandleFailedRequest, which throws UnauthorizedAccessException.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                // there seems to be an invalid auth token..refresh
                ((AbstractCloudStorageAuthenticator)Authenticator).RefreshAuthorization(cancellationToken);
                // Checked again here because the refresh may itself be a long network round trip.
                cancellationToken.ThrowIfCancellationRequested();
                ((AbstractCloudStorageAuthenticator)Authenticator).AddAuthorization(request);

                // The resend uses the same client as the original request.
                var authRefreshedResponse = request is HttpUploadRequest
                    ? _uploadHttpClient.Execute(request, cancellationToken)
                    : _httpClient.Execute(request, cancellationToken);
                cancellationToken.ThrowIfCancellationRequested();

                // Any 2xx status counts as success, for example 200 OK or 204 No Content.
                if (authRefreshedResponse.StatusCode >= HttpStatusCode.OK && authRefreshedResponse.StatusCode <= (HttpStatusCode)299)
                {
                    return authRefreshedResponse;
                }

                return HandleFailedRequest(request, authRefreshedResponse);
            }

            // Other non-2xx statuses, such as 404 or 500, go to HandleFailedRequest, which always
            // throws.
            if (response.StatusCode >= HttpStatusCode.OK && response.StatusCode <= (HttpStatusCode)299)
            {
                return response;
            }

            return HandleFailedRequest(request, response);
        }

        /// <summary>
        /// Handles requests that are unsuccessful, either due error messages in the response message
        /// or due to a host error.
        /// </summary>
        /// <param name="request">Request message to invoke against the cloud storage server.</param>
        /// <param name="response">Response object containing the response message from the cloud storage service server.</param>
        /// <returns>Shouldn`t return. Throws an <c>UnauthorizedAccessException</c> <c>ResourceNotFoundException</c> or <c>CloudStorageException</c> whilst processing a failed request.</returns>
        protected virtual HttpResponse HandleFailedRequest(HttpRequest request, HttpResponse response)
        {
            // 401 is mapped to the framework's UnauthorizedAccessException, 404 to
            // ResourceNotFoundException, and every other failure to CloudStorageException carrying
            // the request and response.
            if (response.StatusCode == HttpStatusCode.Unauthorized)
            {
                throw new UnauthorizedAccessException();
            }

            if (response.StatusCode == HttpStatusCode.NotFound)
            {
                throw new ResourceNotFoundException();
            }

            throw new CloudStorageException("Resource could not be fetched.", request, response);
        }

        public virtual StorageEntryInfo GetStorageEntryInfoFromPath(string path, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual string GetPublicLink(string id, CancellationToken cancellationToken) { throw new NotSupportedException(); }

        /// <summary>
        /// A provider overrides the operations it offers and lists them in IsOperationAllowed; the
        /// others are refused.
        /// </summary>
        public virtual bool IsOperationAllowed(StorageOperations operation) { return false; }
        public virtual void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void Download(IStorageEntryInfo file, string targetPath, IProgress<long> progress, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual bool FileExists(string id, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual bool DirectoryExists(string id, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void CopyFile(string id, string targetParentId, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void CopyFile(string id, string targetParentId, string desiredName, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void MoveFile(string id, string targetParentId, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void RenameFile(string id, string name, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void RenameDirectory(string id, string name, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void DeleteFile(string id, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual void DeleteDirectory(string id, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual string CreateDirectory(string parentId, string name, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual StorageEntryInfo GetMetadata(string id, CancellationToken cancellationToken) { throw new NotSupportedException(); }
        public virtual List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken) { throw new NotSupportedException(); }
    }
}
