/*
 * Carries out drive operations against the Graph REST API using the authenticator's base URL,
 * drive id, root name and bearer header. Item ids are the JSON pairs from GraphIdExtensions, so an
 * id from GetItem can be passed back to GetPublicLink. Path lookups try the signed-in drive first
 * and then every drive listed by /me/drives. HandleFailedRequest turns an accessDenied error body
 * into SharingForbiddenException before deferring to the base handling.
 */
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Storage.Implementation.OneDrive.Json;
using System;
using System.Linq;
using System.Threading;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;

namespace Fenvivia.Common.Storage.Implementation.Microsoft
{
    public class MicrosoftGraphStorageOperator : AbstractCloudStorageOperator
    {
        /// <summary>
        /// Starts as RootIdPlaceholder until something assigns RootId.
        /// </summary>
        private string _rootId = Constants.RootIdPlaceholder;

        /* -------------------------------------------------------------- */
        public MicrosoftGraphStorageOperator(AbstractCloudStorageAuthenticator authenticator)
          : base(authenticator)
        {
        }

        /// <summary>
        /// This and the other casts require the authenticator to be a
        /// MicrosoftGraphStorageAuthenticator; any other type throws InvalidCastException.
        /// </summary>
        public string BaseUrl => ((MicrosoftGraphStorageAuthenticator) Authenticator).BaseUrl;

        /* -------------------------------------------------------------- */
        private string GetDriveId()
        {
            return ((MicrosoftGraphStorageAuthenticator) Authenticator).DriveId;
        }

        /* -------------------------------------------------------------- */
        public override string RootId
        {
            get => _rootId;
            set => _rootId = value;
        }

        /* -------------------------------------------------------------- */
        public override string RootName => ((MicrosoftGraphStorageAuthenticator) Authenticator).RootName;

        /* -------------------------------------------------------------- */
        public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            try
            {
                var request = new HttpRequest(HttpMethod.GET, BaseUrl + "/drives/" + GetDriveId());
                Authenticator.AddAuthorization(request);

                var response = Execute(request, cancellationToken);

                var drive = JsonConvert.DeserializeObject<Drive>(((StringContent) response.Content).ContentString);

                var quotaTotal = drive.Quota?.Total ?? 0;
                var quotaUsed  = drive.Quota?.Used  ?? 0;
                // When no used amount is reported it is derived: total 100, used 0 and remaining
                // 30 give 100 - 30 = 70. With no quota at all both stay 0.
                if (quotaUsed == 0)
                    quotaUsed = quotaTotal - (drive.Quota?.Remaining ?? 0);

                return new StorageAccountInfo
                {
                    DisplayName = drive.Owner?.User?.DisplayName ?? drive.CreatedBy?.User?.DisplayName ?? String.Empty,
                    Id          = drive.Id ?? String.Empty,
                    Country     = String.Empty,
                    QuotaTotal  = quotaTotal,
                    QuotaUsed   = quotaUsed
                };
            }
            catch (JsonException)
            {
                throw new CloudStorageException(String.Empty);
            }
        }

        /* -------------------------------------------------------------- */
        private String[] GetAllDriveIds(CancellationToken cancellationToken)
        {
            var url = BaseUrl + "/me/drives";
            var request = new HttpRequest(HttpMethod.GET, url);
            Authenticator.AddAuthorization(request);

            var response = Execute(request, cancellationToken);
            var driveItemList = JsonConvert.DeserializeObject<DriveItemList>(((StringContent) response.Content).ContentString);

            return driveItemList.Values.Select(s => s.RemoteItem.ParentReference.DriveId).Distinct().ToArray();
        }

        /* -------------------------------------------------------------- */
        private StorageEntryInfo GetItem(string path, string driveId, CancellationToken cancellationToken)
        {
            // Builds a root-relative path URL: separators become '/' and each segment is escaped
            // on its own so the slashes survive. With a backslash separator, Docs\My File.txt
            // becomes root:/Docs/My%20File.txt.
            var url = BaseUrl + "/drives/" + driveId + "/root:/" + String.Join("/", path.Replace(Path.DirectorySeparatorChar, '/').Split('/').Select(s => Uri.EscapeDataString(s)));
            var request = new HttpRequest(HttpMethod.GET, url);
            Authenticator.AddAuthorization(request);

            var response = Execute(request, cancellationToken);

            var item = JsonConvert.DeserializeObject<Item>(((StringContent) response.Content).ContentString);

            var isFolder = item.Folder != null && item.File == null; //only set folder for real directories, not packages.

            var createdDateTime      = DateTimeHelper.SafeParse(item.CreatedDateTime);
            var lastModifiedDateTime = DateTimeHelper.SafeParse(item.LastModifiedDateTime);

            // Parent and item ids are both packed with the parent reference's drive id, and the
            // modification time is passed for both arguments after the creation time.
            return new StorageEntryInfo(
                (item.ParentReference.Id, item.ParentReference.DriveId).ToId(),
                (item.Id, item.ParentReference.DriveId).ToId(),
                item.Name,
                item.Size,
                createdDateTime,
                lastModifiedDateTime,
                lastModifiedDateTime,
                isFolder,
                isFolder ? FileAttributes.Directory : 0);
        }

        /* -------------------------------------------------------------- */
        public override StorageEntryInfo GetStorageEntryInfoFromPath(string path, CancellationToken cancellationToken)
        {
            try
            {
                return GetItem(path, GetDriveId(), cancellationToken);
            }
            catch (ResourceNotFoundException)
            {
                foreach (var driveId in GetAllDriveIds(cancellationToken))
                {
                    try
                    {
                        return GetItem(path, driveId, cancellationToken);
                    }
                    catch (ResourceNotFoundException)
                    {}
                }

                throw new ResourceNotFoundException();
            }
        }

        /* -------------------------------------------------------------- */
        public override String GetPublicLink(string id, CancellationToken cancellationToken)
        {
            var item = id.ToItemId();
            var url = BaseUrl + "/drives/" + item.driveId + "/items/" + item.itemId + "/createLink";
            var request = new HttpRequest(HttpMethod.POST, url);
            request.AddHeader(HttpConstants.ContentType, Constants.ContentTypeJsonUtf8);
            request.Content = new StringContent("{\"type\": \"view\",\"scope\": \"anonymous\"}");
            Authenticator.AddAuthorization(request);

            HttpResponse response;
            try
            {
                response = Execute(request, cancellationToken);
            }
            catch (UnauthorizedAccessException)
            {
                throw new SharingForbiddenException();
            }

            var permissions = JsonConvert.DeserializeObject<Permissions>(((StringContent) response.Content).ContentString);

            if (permissions.Link.Scope != null && permissions.Link.Scope != Constants.ScopeAnonymous)
                throw new SharingForbiddenException();

            return permissions.Link.WebUrl;
        }

        /* -------------------------------------------------------------- */
        protected override HttpResponse HandleFailedRequest(HttpRequest request, HttpResponse response)
        {
            try 
            {
                var failedRequest = JsonConvert.DeserializeObject<FailedRequest>(((StringContent)response.Content).ContentString);
                if (failedRequest.Error.Code == "accessDenied")
                {
                    throw new SharingForbiddenException();
                }
            }
            catch (SharingForbiddenException)
            {
                // Rethrown here so the catch-all below does not swallow it.
                throw;
            }
            catch(Exception)
            { }
            return base.HandleFailedRequest(request, response);
        }
    }
}
