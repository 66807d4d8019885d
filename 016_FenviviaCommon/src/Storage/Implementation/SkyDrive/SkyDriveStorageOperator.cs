using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using Newtonsoft.Json;

namespace Fenvivia.Common.Storage.Implementation.SkyDrive
{
    /// <summary>
    /// SkyDrive implementation of IStorageOperator. In this class implemented everything which
    /// is needed to use the SkyDrive API.
    /// </summary>
    public class SkyDriveStorageOperator : AbstractCloudStorageOperator
    {
        /// <summary>
        /// Only operations in this list are reported as allowed by IsOperationAllowed; an operation
        /// missing here is refused even if a method below implements it.
        /// </summary>
        private readonly List<StorageOperations> _operationList = new List<StorageOperations>
        {
            StorageOperations.CheckOnlineConnected,
            StorageOperations.CopyFile,
            StorageOperations.CopyFolder,
            StorageOperations.MoveFile,
            StorageOperations.MoveFolder,
            StorageOperations.RenameFile,
            StorageOperations.RenameFolder
        };


        /// <summary>
        /// Initializes a new instance of the <see cref="SkyDriveStorageOperator"/> class.
        /// </summary>
        /// <param name="authenticator">The authenticator.</param>
        public SkyDriveStorageOperator(SkyDriveStorageAuthenticator authenticator) : base(authenticator)
        {

        }

        /// <summary>
        /// Gets or sets the root id.
        /// </summary>
        /// <value>The root id.</value>
        public override string RootId
        {
            // Every path built from RootId is appended to the REST base, so the root folder is
            // addressed as "root" and has no separate id.
            get { return "root"; }
            // The setter ignores the value so that RootId always stays "root", whatever callers
            // assign.
            set { }
        }

        /// <summary>
        /// Gets the name of the root directory.
        /// </summary>
        /// <value>Name of the root directory.</value>
        public override string RootName
        {
            get { return "Skydrive"; }
        }

        /// <summary>
        /// Determines whether this storage operator is allowed to perform to operation specified by operation.
        /// </summary>
        /// <param name="operation">The file operation.</param>
        /// <returns><c>true</c> if this storage operator is allowed to perform the given operation; otherwise, <c>false</c>.</returns>
        public override bool IsOperationAllowed(StorageOperations operation)
        {
            // This is a linear lookup over a seven-item list, and the result depends only on list
            // membership.
            return _operationList.Contains(operation);
        }

        #region File manipulation

        /// <summary>
        /// Uploads the file specified by fileToUploadPath to the folder specified by parentId.
        /// </summary>
        /// <param name="existingId">The existing id.</param>
        /// <param name="parentId">The id of the parent folder where the file will be uploaded to.</param>
        /// <param name="fileToUploadPath">Path of the file to upload.</param>
        /// <param name="progress">A progress indicator.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress,
            CancellationToken cancellationToken)
        {
            // The server-side name is taken from the local file name, so the upload keeps the
            // local name.
            var fileName = Path.GetFileName(fileToUploadPath);
            // overwrite=rename makes the service pick a new name when a file with this name
            // already exists in parentId, so existingId does not replace anything here.
            var request = new HttpUploadRequest(HttpMethod.PUT,
                string.Format("{0}me/skydrive/files/{1}/{2}?overwrite=rename",
                    SkyDriveStorageAuthenticator.SKYDRIVE_REST_API, parentId, fileName),
                progress) {Content = new FileContent(fileToUploadPath)};

            ((SkyDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

            // Authorization must be added before Execute, because the request is sent as built.
            Execute(request, cancellationToken);
        }

        /// <summary>
        /// Downloads the file to the specified local folder.
        /// </summary>
        /// <param name="file">The file to download.</param>
        /// <param name="targetPath">The target path.</param>
        /// <param name="progress">A progress indicator.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void Download(IStorageEntryInfo file, string targetPath, IProgress<long> progress,
            CancellationToken cancellationToken)
        {
            // The content of a file is fetched from "{id}/content" under the REST base and written
            // to targetPath.
            var request = new HttpDownloadRequest(
                string.Format("{0}{1}/content", SkyDriveStorageAuthenticator.SKYDRIVE_REST_API, file.Id), targetPath,
                progress);
            // suppress_redirects asks the service to answer directly instead of redirecting to a
            // separate download location.
            request.AddParameter("suppress_redirects", "true");
            ((SkyDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

            Execute(request, cancellationToken);
        }

        /// <summary>
        /// Determines whether the specified file  exists.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns><c>true</c> if the file exists; otherwise, <c>false</c>.</returns>
        public override bool FileExists(string id, CancellationToken cancellationToken)
        {
            // Only ResourceNotFoundException counts as "does not exist"; any other failure is
            // passed to the caller.
            try
            {
                var existingFile = GetFileById(id, cancellationToken);

                // Folders and albums are both container types, so an id naming either of them is
                // not reported as a file.
                if (existingFile.Type == "folder" || existingFile.Type == "album")
                {
                    return false;
                }

                return true;
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Determines whether the specified folder exists.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns><c>true</c> if the folder exists; otherwise, <c>false</c>.</returns>
        public override bool DirectoryExists(string id, CancellationToken cancellationToken)
        {
            try
            {
                var existingFile = GetFileById(id,cancellationToken);

                // This is the inverse of the FileExists test: only "folder" or "album" counts as a
                // directory.
                if (existingFile.Type != "folder" && existingFile.Type != "album")
                {
                    return false;
                }

                return true;
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }

        }

        /// <summary>
        /// Copies the file to the target folder.
        /// </summary>
        /// <param name="id">The file id.</param>
        /// <param name="targetParentId">The target folder id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void CopyFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // COPY is a non-standard HTTP verb, and the target folder is given in the JSON body
            // rather than in the URL.
            var request = new HttpRequest(HttpMethod.COPY, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id);
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);

            // The id is inserted without JSON escaping, so a quote or backslash in targetParentId
            // would corrupt the body.
            StringContent content = new StringContent(string.Format("{{\"destination\": \"{0}\"}}", targetParentId));
            content.AddHeader("Content-Type", "application/json");
            request.Content = content;

            Execute(request, cancellationToken);
        }

        /// <summary>
        /// Copies the folder to the target folder.
        /// </summary>
        /// <param name="id">The directory id.</param>
        /// <param name="targetParentId">The target folder id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // The source folder is read first only to learn its name, which the new folder reuses.
            var request = new HttpRequest(HttpMethod.GET, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id);
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);
            var file = JsonConvert.DeserializeObject<File>(((StringContent)Execute(request, cancellationToken).Content).ContentString);
            // The new folder is created before its children are listed, because each child is
            // copied into newDirId.
            var newDirId = CreateDirectory(targetParentId, file.Name, cancellationToken);
            request = new HttpRequest(HttpMethod.GET, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id + "/files/");
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);
            var getContentListRequest =
                JsonConvert.DeserializeObject<GetListResponse>(((StringContent)Execute(request, cancellationToken).Content).ContentString);
            foreach (var child in getContentListRequest.Data)
            {
                // Each subfolder is copied by recursion, so the depth of the call stack follows
                // the depth of the tree.
                if (child.Type.Equals("folder") || child.Type.Equals("album")) //if child is a directory we recursivley call this method
                {
                    CopyDirectory(child.Id,newDirId,cancellationToken);
                }
                else //otherwise we copy the file
                {
                    CopyFile(child.Id,newDirId,cancellationToken);

                }
            }
        }

        /// <summary>
        /// Moves the file to the target folder.
        /// </summary>
        /// <param name="id">The file id.</param>
        /// <param name="targetParentId">The target folder id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // MOVE uses the same destination body as COPY, and the item keeps its id and name.
            var request = new HttpRequest(HttpMethod.MOVE, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id);
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);

            StringContent content = new StringContent(string.Format("{{\"destination\": \"{0}\"}}", targetParentId));
            content.AddHeader("Content-Type", "application/json");
            request.Content = content;

            Execute(request, cancellationToken);
        }

        /// <summary>
        /// Moves the folder to the target folder.
        /// </summary>
        /// <param name="id">The directory id.</param>
        /// <param name="targetParentId">The target folder id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // On this service a folder moves the same way as a file, so the file call is reused.
            MoveFile(id,targetParentId,cancellationToken);
        }

        /// <summary>
        /// Renames the file store with the id specified in id to the name specified in name.
        /// </summary>
        /// <param name="id">The file id.</param>
        /// <param name="name">The new file name.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void RenameFile(string id, string name, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.PUT, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id);
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);

            // The new name is inserted without JSON escaping; a quote in the name would break the
            // body.
            StringContent content = new StringContent(string.Format("{{\"name\": \"{0}\"}}", name));
            content.AddHeader("Content-Type", "application/json");
            request.Content = content;
            Execute(request, cancellationToken);
        }

        /// <summary>
        /// Renames the folder store with the id specified in id to the name specified in name.
        /// </summary>
        /// <param name="id">The directory id.</param>
        /// <param name="name">The new folder name.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void RenameDirectory(string id, string name, CancellationToken cancellationToken)
        {
            // A folder is renamed through the same PUT with a name body as a file.
            RenameFile(id, name,cancellationToken);
        }


        /// <summary>
        /// Deletes the specified file.
        /// </summary>
        /// <param name="id">The file id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void DeleteFile(string id, CancellationToken cancellationToken)
        {
            var request = new HttpRequest(HttpMethod.DELETE, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id);
            ((SkyDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

            Execute(request, cancellationToken);
        }

        /// <summary>
        /// Deletes the specified folder.
        /// </summary>
        /// <param name="id">The directory id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override void DeleteDirectory(string id, CancellationToken cancellationToken)
        {
            // One DELETE on the id removes a folder as well as a file, so no recursion is needed.
            DeleteFile(id, cancellationToken);
        }

        /// <summary>
        /// Creates the directory.
        /// </summary>
        /// <param name="parentId">The parent id.</param>
        /// <param name="name">The name.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        public override string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
        {
            // A POST to the parent id with a name body creates a child folder, and the id of the
            // new folder comes back in the response.
            var request = new HttpRequest(HttpMethod.POST, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + parentId);
            StringContent content = new StringContent(string.Format("{{\"name\": \"{0}\"}}", name));
            content.AddHeader("Content-Type", "application/json");
            request.Content = content;
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);

            return JsonConvert.DeserializeObject<File>(((StringContent)Execute(request, cancellationToken).Content).ContentString).Id;
        }

        #endregion

        /// <summary>
        /// Gets the list of files in the parent folder of the specified id.
        /// </summary>
        /// <param name="parentId">The parent folder id.</param>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The entries contained in the folder.</returns>
        public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
        {
            // The child list is read in a single request, so only what this one response returns
            // is listed.
            var request = new HttpRequest(HttpMethod.GET, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + parentId + "/files/");
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);
            var response = JsonConvert.DeserializeObject<GetListResponse>(((StringContent)Execute(request, cancellationToken).Content).ContentString);
            var result = new List<StorageEntryInfo>();

            foreach (var file in response.Data)
            {
                // Albums are treated as folders, in line with the existence checks above.
                var entryIsFolder = file.Type.Equals("folder") || file.Type.Equals("album");
                FileAttributes attr = FileAttributes.None;
                if (entryIsFolder)
                    attr |= FileAttributes.Directory;
                // The second date is passed as default(DateTime) because no value for it is read
                // from the response.
                result.Add(new StorageEntryInfo(
                    parentId,
                    file.Id,
                    file.Name,
                    (long)file.Size,
                    DateTimeHelper.SafeParse(file.CreatedTime),
                    default( DateTime),
                    DateTimeHelper.SafeParse(file.ClientUpdatedTime),
                    entryIsFolder,
                    attr
                    ));
            }
            return result;
        }

        /// <summary>
        /// Gets the account info.
        /// </summary>
        /// <param name="cancellationToken">The cancellation token.</param>
        /// <returns>The account information.</returns>
        public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            // Two requests are needed: "me/" gives the profile, and "me/skydrive/quota" gives the
            // storage figures.
            var request = new HttpRequest(HttpMethod.GET, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + "me/");
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);
            var accountInfo = JsonConvert.DeserializeObject<UserInfoResponse>(((StringContent)Execute(request, cancellationToken).Content).ContentString);
            var country = string.Empty;
            // Addresses and Personal may be absent from the profile, in which case the country
            // stays empty.
            if(accountInfo.Addresses != null && accountInfo.Addresses.Personal != null)
                country = accountInfo.Addresses.Personal.Region;

            var info = new StorageAccountInfo(){ DisplayName = accountInfo.Name,Country = country,Id = accountInfo.Id };

            request = new HttpRequest(HttpMethod.GET, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + "me/skydrive/quota");
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);
            var quota = JsonConvert.DeserializeObject<Quota>(((StringContent)Execute(request, cancellationToken).Content).ContentString);
            info.QuotaTotal = quota.TotalQuota;
            // Used space is derived from the total minus the free space; for example, 25,000 total
            // and 7,000 available gives 18,000 used.
            info.QuotaUsed = quota.TotalQuota - quota.Available;

            return info;

        }

        /// <summary>
        /// Fetches the metadata of a single item; a missing id surfaces as
        /// ResourceNotFoundException, which the existence checks rely on.
        /// </summary>
        private File GetFileById(string id, CancellationToken token)
        {
            HttpRequest request = new HttpRequest(HttpMethod.GET, SkyDriveStorageAuthenticator.SKYDRIVE_REST_API + id);
            ((SkyDriveStorageAuthenticator)Authenticator).AddAuthorization(request);
            return JsonConvert.DeserializeObject<File>(((StringContent)Execute(request,token).Content).ContentString);
        }
    }



    /// <summary>
    /// This class maps the JSON profile returned by "me/" through the JsonProperty names; only Id,
    /// Name and Addresses are read in this file.
    /// </summary>
    public class UserInfoResponse
    {
        private string _id;
        private string _displayName;
        private string _firstName;
        private string _lastName;
        private string _link;
        private int _birthDay;
        private int _birthMonth;
        private int _birthYear;
        private Work[] _work;
        private Emails _emails;
        private Addresses _addresses;
        private Phones _phones;
        private string _locale;
        private string _updatedTime;

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [JsonProperty("id")]
        public string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name")]
        public string Name
        {
            // The property is named Name, but it is stored in _displayName and mapped from the
            // JSON "name" field.
            get { return _displayName; }
            set { _displayName = value; }
        }
        /// <summary>
        /// Gets or sets the first name.
        /// </summary>
        /// <value>The first name.</value>
        [JsonProperty("first_name")]
        public string FirstName
        {
            get { return _firstName; }
            set { _firstName = value; }
        }
        /// <summary>
        /// Gets or sets the last name.
        /// </summary>
        /// <value>The last name.</value>
        [JsonProperty("last_name")]
        public string LastName
        {
            get { return _lastName; }
            set { _lastName = value; }
        }
        /// <summary>
        /// Gets or sets the link.
        /// </summary>
        /// <value>The link.</value>
        [JsonProperty("link")]
        public string Link
        {
            get { return _link; }
            set { _link = value; }
        }
        /// <summary>
        /// Gets or sets the birth day.
        /// </summary>
        /// <value>The birth day.</value>
        [JsonProperty("birth_day")]
        public int BirthDay
        {
            get { return _birthDay; }
            set { _birthDay = value; }
        }
        /// <summary>
        /// Gets or sets the birth month.
        /// </summary>
        /// <value>The birth month.</value>
        [JsonProperty("birth_month")]
        public int BirthMonth
        {
            get { return _birthMonth; }
            set { _birthMonth = value; }
        }
        /// <summary>
        /// Gets or sets the birth year.
        /// </summary>
        /// <value>The birth year.</value>
        [JsonProperty("birth_year")]
        public int BirthYear
        {
            get { return _birthYear; }
            set { _birthYear = value; }
        }

        /// <summary>
        /// Gets or sets the work.
        /// </summary>
        /// <value>The work.</value>
        [JsonProperty("work")]
        public Work[] Work
        {
            get { return _work; }
            set { _work = value; }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The emails.</value>
        [JsonProperty("emails")]
        public Emails Emails
        {
            get { return _emails; }
            set { _emails = value; }
        }
        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        /// <value>The addresses.</value>
        [JsonProperty("addresses")]
        public Addresses Addresses
        {
            get { return _addresses; }
            set { _addresses = value; }
        }
        /// <summary>
        /// Gets or sets the phones.
        /// </summary>
        /// <value>The phones.</value>
        [JsonProperty("phones")]
        public Phones Phones
        {
            get { return _phones; }
            set { _phones = value; }
        }
        /// <summary>
        /// Gets or sets the locale.
        /// </summary>
        /// <value>The locale.</value>
        [JsonProperty("locale")]
        public string Locale
        {
            get { return _locale; }
            set { _locale = value; }
        }
        /// <summary>
        /// Gets or sets the Updated time.
        /// </summary>
        /// <value>The Updated time.</value>
        [JsonProperty("updated_time")]
        public string UpdatedTime
        {
            get { return _updatedTime; }
            set { _updatedTime = value; }
        }
    }
}
