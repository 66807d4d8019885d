namespace Fenvivia.Common.Storage.Implementation.Filespots
{
    using System;
    using System.Collections.Generic;
    using System.Text;
    using System.Threading;

    using Fenvivia.Common.IO;
    using Fenvivia.Common.Storage.Declaration;
    using Fenvivia.Common.Storage.Enumerations;
    using Fenvivia.Common.Storage.Exceptions;
    using Fenvivia.Common.Http;
    using Fenvivia.Common.Http.Exceptions;

    using Newtonsoft.Json;

    /// <summary>
    /// Operator for one server and workspace of the team file service. Entry ids have the form
    /// "serviceId:path"; the service id addresses a file in URLs, the path is used for listing and
    /// as a target folder.
    /// </summary>
    public class FilespotsStorageOperator : AbstractCloudStorageOperator
    {
        /// <summary>
        /// Fixed at construction; every file and folder URL is built from this value and the
        /// workspace id.
        /// </summary>
        private string ServerId { get; set; }

        private string WorkspaceId { get; set; }

        /// <summary>
        /// Only these operations report as allowed. Every other StorageOperations value returns
        /// false from IsOperationAllowed, even where a method for it is overridden.
        /// </summary>
        private readonly List<StorageOperations> _operations = new List<StorageOperations>(new[] { StorageOperations.CheckOnlineConnected, StorageOperations.MoveFile, StorageOperations.MoveFolder, StorageOperations.RenameFile, StorageOperations.RenameFolder });

        /// <summary>
        /// Initializes a new instance of the <see cref="FilespotsStorageOperator" /> class.
        /// </summary>
        /// <param name="authenticator">Authenticator</param>
        /// <param name="serverId">Server identifier</param>
        /// <param name="workspaceId">Workspace identifier</param>
        public FilespotsStorageOperator(FilespotsStorageAuthenticator authenticator, string serverId, string workspaceId) : base(authenticator)
        {
            this.ServerId = serverId;
            this.WorkspaceId = workspaceId;
        }

        /// <summary>
        /// Gets the root identifier
        /// </summary>
        /// <value>The root identifier.</value>
        public override string RootId
        {
            get
            {
                // The root has no service id and no path. GetPath on it returns an empty string,
                // so a root listing ends in "/path/" and new root items are built on an empty
                // parent path.
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the name of the root
        /// </summary>
        /// <value>The root name.</value>
        public override string RootName
        {
            get
            {
                return "/";
            }
        }

        /// <summary>
        /// Constructs the query parameter holding the current time
        /// </summary>
        /// <returns>Query parameter with the current time</returns>
        private string GenerateCurrentTimeInTicks()
        {
            // Appended to GET URLs so each request URL differs from the one before. The value uses
            // the current culture's date format, not ticks, and may hold spaces or slashes.
            return "?t=" + DateTime.UtcNow.ToString();
        }

        /// <summary>
        /// Determines whether the specified operation is allowed (depends on operator implementation).
        /// </summary>
        /// <param name="operation">Operation type</param>
        /// <returns><c>true</c> if the operation is allowed; otherwise, <c>false</c></returns>
        public override bool IsOperationAllowed(StorageOperations operation)
        {
            return this._operations.Contains(operation);
        }

        /// <summary>
        /// Uploads the specified existing identifier.
        /// </summary>
        /// <param name="existingId">The existing id</param>
        /// <param name="parentId">The parent id</param>
        /// <param name="fileToUploadPath">The file path to upload</param>
        /// <param name="progress">Progress callback</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            // The local file name is reused unchanged as the remote name in every later step, and
            // it is the name matched against the parent listing.
            string fileToUploadName = Path.GetFileName(fileToUploadPath);

            var httpJsonRequest = new HttpRequest(HttpMethod.POST, "1/file");
            StringContent fileJsonContent;
            // Opened with FileShare.None only to read the length, so the file must not be held
            // open elsewhere. The handle is closed before FileContent opens the file again for the
            // transfer.
            using (var fileStream = File.Open(fileToUploadPath, FileMode.Open, FileSystemRights.ReadData | FileSystemRights.WriteData | FileSystemRights.AppendData | FileSystemRights.ReadExtendedAttributes | FileSystemRights.WriteExtendedAttributes | FileSystemRights.ReadAttributes | FileSystemRights.WriteAttributes | FileSystemRights.ReadPermissions | FileSystemRights.Synchronize, FileShare.None, FileFlags.None, FileAttributes.None))
            {
                // The body is built by string concatenation, so a quote or backslash in the file
                // name passes into the JSON without escaping.
                fileJsonContent = new StringContent("{\"name\" : \"" + fileToUploadName + "\", \"size\" :" + fileStream.Length);
                httpJsonRequest.Content = fileJsonContent;
            }
            httpJsonRequest.AddHeader("Content-Type", "application/json");
            this.Authenticator.AddAuthorization(httpJsonRequest);
            //Json file transmission
            string response = ((StringContent) this.Execute(httpJsonRequest, cancellationToken).Content).ContentString;

            // Step one of three: the service replies with an upload id in Result. That id names
            // the multipart upload and later binds the upload to a workspace path.
            UploadCreation uploadCreation = JsonConvert.DeserializeObject<UploadCreation>(response);

            HttpUploadRequest httpUploadRequest = new HttpUploadRequest(HttpMethod.POST, "1/file/upload", progress);
            this.Authenticator.AddAuthorization(httpUploadRequest);

            // The upload id is sent as a separate form part named "id" ahead of the file part.
            StringContent idContent = new StringContent(uploadCreation.Result);
            idContent.Name = "id";
            idContent.AddHeader("Content-Type", "application/json");

            FileContent fileContent = new FileContent(fileToUploadPath);
            fileContent.AddHeader("Content-Type", "binary");
            // The file name goes into the header as an RFC 2047 encoded word so non-ASCII names
            // survive. For "a.txt" the value is "=?UTF-8?B?YS50eHQ=?=".
            fileContent.AddHeader("Content-Disposition", "form-data; name=\"file\"; filename=\"" + fsBase64Encode(fileToUploadName) + "\"");

            MultipartContent multiParts = new MultipartContent();
            multiParts.AddContent(idContent);
            multiParts.AddContent(fileContent);

            httpUploadRequest.Content = multiParts;

            string informationAboutFile = ((StringContent) this.Execute(httpUploadRequest, cancellationToken).Content).ContentString;

            UploadTransmission transmission = JsonConvert.DeserializeObject<UploadTransmission>(informationAboutFile);

            // A missing body or a false result ends the upload with an exception before anything
            // is bound into the workspace.
            if (transmission != null && transmission.Result)
            {

                // Step three starts by listing the parent folder to see whether a file of the same
                // name already exists there.
                httpJsonRequest = new HttpRequest(HttpMethod.GET, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/path/" + this.GetPath(parentId));

                this.Authenticator.AddAuthorization(httpJsonRequest);
                //Get information about the file in same parent as the uploaded file
                string information = ((StringContent) this.Execute(httpJsonRequest, cancellationToken).Content).ContentString;

                ResourceList list = JsonConvert.DeserializeObject<ResourceList>(information);

                string existingFilesha1 = null;

                if (list != null && list.Resources != null)
                {
                    // Only the first non-folder entry whose name matches exactly, case-sensitive,
                    // is used. This overwrites the existingId the caller passed in.
                    foreach (Resource resource in list.Resources)
                    {
                        if (!resource.IsFolder && resource.Name.Equals(Path.GetFileName(fileToUploadPath)))
                        {
                            existingId = resource.Id;
                            existingFilesha1 = resource.Sha1;
                            break;
                        }
                    }
                }

                // When a match exists, the new upload replaces that file and sends its sha1 as
                // conflicthash. Otherwise a new file entry is created at the parent path.
                if (existingFilesha1 != null)
                {
                    httpJsonRequest = new HttpRequest(HttpMethod.POST, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + existingId);
                    fileJsonContent = new StringContent("{\"fileName\" : \"" + Path.GetFileName(fileToUploadPath) + "\", \"path\" : \"" + this.GetPath(parentId) + "\", \"fileId\" : \"" + uploadCreation.Result + "\", \"conflicthash\": \"" + existingFilesha1);
                }
                else
                {
                    httpJsonRequest = new HttpRequest(HttpMethod.POST, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file");
                    fileJsonContent = new StringContent("{\"fileName\" : \"" + Path.GetFileName(fileToUploadPath) + "\", \"path\" : \"" + this.GetPath(parentId) + "\", \"fileId\" : \"" + uploadCreation.Result);
                }
                this.Authenticator.AddAuthorization(httpJsonRequest);
                httpJsonRequest.AddHeader("Content-Type", "application/json");
                httpJsonRequest.Content = fileJsonContent;

                this.Execute(httpJsonRequest, cancellationToken);
            }
            else
            {
                // Raised when step two did not confirm the transfer. The id from step one is not
                // bound to any path.
                throw new CloudStorageException("Could not upload file. Please try again later");
            }
        }

        /// <summary>
        /// Encodes the specified string as UTF-8 Base64 encoded word
        /// </summary>
        /// <param name="unencodedString">String to encode</param>
        /// <returns>Encoded string</returns>
        private string fsBase64Encode(string unencodedString)
        {
            // Builds the RFC 2047 "B" encoded-word form: UTF-8 bytes, Base64, wrapped in
            // =?UTF-8?B? and ?=.
            var plainTextBytes = System.Text.Encoding.UTF8.GetBytes(unencodedString);
            var base64Encoded = System.Convert.ToBase64String(plainTextBytes);
            return "=?UTF-8?B?" + base64Encoded + "?=";

        }

        /// <summary>
        /// Downloads the specified file
        /// </summary>
        /// <param name="file">The file to download</param>
        /// <param name="targetPath">Local path where to save the file</param>
        /// <param name="progress">Progress callback</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void Download(IStorageEntryInfo file, string targetPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
            // Only the service-id half of the composite id is used. The time query keeps the URL
            // distinct on each call.
            HttpDownloadRequest httpRequest = new HttpDownloadRequest("1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + this.GetId(file.Id) + "/download" + this.GenerateCurrentTimeInTicks(), targetPath, progress);
            this.Authenticator.AddAuthorization(httpRequest);

            this.Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Check, whether the specified file exists
        /// </summary>
        /// <param name="id">Identifier</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        /// <returns><c>true</c> if the file exists; <c>false</c> otherwise</returns>
        public override bool FileExists(string id, CancellationToken cancellationToken)
        {
            try
            {
                // An id without exactly one ':' yields an empty service id, so the URL ends in
                // "/file/" followed by the time query.
                var httpRequest = new HttpRequest(HttpMethod.GET, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + this.GetId(id) + this.GenerateCurrentTimeInTicks());
                this.Authenticator.AddAuthorization(httpRequest);
                // is only 200 OK if this file exist

                string fileInfo = ((StringContent) this.Execute(httpRequest, cancellationToken).Content).ContentString;

                // The file endpoint serves both files and folders; the folder flag decides which
                // of FileExists and DirectoryExists returns true.
                Resource resource = JsonConvert.DeserializeObject<Resource>(fileInfo);

                return resource != null && !resource.IsFolder;
            }
            catch (ResourceNotFoundException)
            {
                // Only a not-found error means "does not exist"; every other failure propagates to
                // the caller.
                return false;
            }
        }

        /// <summary>
        /// Check, whether the specified directory exists
        /// </summary>
        /// <param name="id">Identifier</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        /// <returns><c>true</c> if the directory exists; <c>false</c> otherwise</returns>
        public override bool DirectoryExists(string id, CancellationToken cancellationToken)
        {
            try
            {
                var httpRequest = new HttpRequest(HttpMethod.GET, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + this.GetId(id) + this.GenerateCurrentTimeInTicks());
                this.Authenticator.AddAuthorization(httpRequest);
                // is only 200 OK if this file exist

                string fileInfo = ((StringContent) this.Execute(httpRequest, cancellationToken).Content).ContentString;

                Resource resource = JsonConvert.DeserializeObject<Resource>(fileInfo);

                // Same request as FileExists, with the opposite folder test.
                return resource != null && resource.IsFolder;
            }
            catch (ResourceNotFoundException)
            {
                return false;
            }
        }

        /// <summary>
        /// Moves the specified file
        /// </summary>
        /// <param name="id">Identifier of the file to move</param>
        /// <param name="targetParentId">Identifier of the parent where to move</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + this.GetId(id));
            // The target parent's path alone moves the entry. The same endpoint handles renames
            // with a fileName field.
            StringContent jsonContent = new StringContent("{\"path\" : \"" + this.GetPath(targetParentId));
            this.Authenticator.AddAuthorization(httpRequest);
            httpRequest.AddHeader("Content-Type", "application/json");
            httpRequest.Content = jsonContent;
            this.Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Moves the specified directory
        /// </summary>
        /// <param name="id">Identifier of the directory to move</param>
        /// <param name="targetParentId">Identifier of the directory where to move</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // The service moves folders through the same file endpoint, so the file logic is
            // reused.
            this.MoveFile(id, targetParentId, cancellationToken);
        }

        /// <summary>
        /// Renames the specified file
        /// </summary>
        /// <param name="id">Identifier of the file to rename</param>
        /// <param name="name">New file name</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void RenameFile(string id, string name, CancellationToken cancellationToken)
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + this.GetId(id));
            // Only fileName is sent, so the entry keeps its folder. The returned id still holds
            // the old path after the rename.
            StringContent jsonContent = new StringContent("{\"fileName\" : \"" + name);

            this.Authenticator.AddAuthorization(httpRequest);
            httpRequest.AddHeader("Content-Type", "application/json");
            httpRequest.Content = jsonContent;

            this.Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Renames the specified directory
        /// </summary>
        /// <param name="id">Identifier of the directory to rename</param>
        /// <param name="name">New directory name</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void RenameDirectory(string id, string name, CancellationToken cancellationToken)
        {
            // Folders are renamed through the file endpoint as well.
            this.RenameFile(id, name, cancellationToken);
        }

        /// <summary>
        /// Deletes the specified file
        /// </summary>
        /// <param name="id">Identifier of the file to delete</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void DeleteFile(string id, CancellationToken cancellationToken)
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.DELETE, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/file/" + this.GetId(id));
            this.Authenticator.AddAuthorization(httpRequest);

            this.Execute(httpRequest, cancellationToken);
        }

        /// <summary>
        /// Deletes the specified directory
        /// </summary>
        /// <param name="id">Identifier of the directory to delete</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        public override void DeleteDirectory(string id, CancellationToken cancellationToken)
        {
            // The delete endpoint is the same for folders and files.
            this.DeleteFile(id, cancellationToken);
        }

        /// <summary>
        /// Creates a new directory
        /// </summary>
        /// <param name="parentId">Identifier of the parent direcotry</param>
        /// <param name="name">New directory name</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        /// <returns>Identifier of the created directory</returns>
        public override string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.POST, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/folder");
            StringContent jsonContent = new StringContent("{\"fileName\" : \"" + name + "\", \"path\" : \"" + this.GetPath(parentId));
            httpRequest.Content = jsonContent;
            httpRequest.AddHeader("Content-Type", "application/json");
            this.Authenticator.AddAuthorization(httpRequest);

            string createdFolder = ((StringContent) this.Execute(httpRequest, cancellationToken).Content).ContentString;

            CreatedFolder folder = JsonConvert.DeserializeObject<CreatedFolder>(createdFolder);

            // Builds the composite id from the returned service id and the parent path plus the
            // name. For parent "7:/docs" and a result with id "9" and name "new", the id is
            // "9:/docs/new".
            return this.GetId(folder.Result.Id, GetPath(parentId) + "/" + folder.Result.Name);
        }

        /// <summary>
        /// Get a list of files and directories from the specified parent
        /// </summary>
        /// <param name="parentId">Identifier of the perent directory</param>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        /// <returns>List of files</returns>
        public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
        {
            // Here the time query sits before the folder path instead of at the end of the URL.
            var httpRequest = new HttpRequest(HttpMethod.GET, "1/file/server/" + this.ServerId + "/ws/" + this.WorkspaceId + "/path/" + this.GenerateCurrentTimeInTicks() + "/" + this.GetPath(parentId));
            Authenticator.AddAuthorization(httpRequest);
            string resourceList = ((StringContent) this.Execute(httpRequest, cancellationToken).Content).ContentString;
            ResourceList list = JsonConvert.DeserializeObject<ResourceList>(resourceList);

            // Checked after the response so a cancelled call returns no partial list.
            cancellationToken.ThrowIfCancellationRequested();

            List<StorageEntryInfo> entries = new List<StorageEntryInfo>();
            if (list != null && list.Resources != null)
            {
                FileAttributes fileAttributes;
                foreach (var resource in list.Resources)
                {
                    fileAttributes = FileAttributes.None;
                    if (resource.IsFolder)
                    {
                        fileAttributes = FileAttributes.Directory;
                    }

                    // Child ids combine the service id with parent path + "/" + name. The ssts
                    // value fills both the modified and the accessed time. The long values are
                    // passed as .NET ticks to DateTime.
                    entries.Add(new StorageEntryInfo(parentId, GetId(resource.Id, this.GetPath(parentId) + "/" + resource.Name), resource.Name, resource.Size, new DateTime(resource.CreateDate), new DateTime(resource.LastModified), new DateTime(resource.LastModified), resource.IsFolder, fileAttributes));
                }
            }
            // Empty when the service returns no body or no result array.
            return entries;
        }

        /// <summary>
        /// Gets information about the account
        /// </summary>
        /// <param name="cancellationToken"><c>CancellationToken</c></param>
        /// <returns>General information about the specified account</returns>
        public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            HttpRequest httpRequest = new HttpRequest(HttpMethod.GET, "1/users/me" + this.GenerateCurrentTimeInTicks());

            this.Authenticator.AddAuthorization(httpRequest);

            string userInfo = ((StringContent) this.Execute(httpRequest, cancellationToken).Content).ContentString;

            User user = JsonConvert.DeserializeObject<User>(userInfo);

            // The display name is first and last name joined by a space. A missing result throws a
            // NullReferenceException.
            return new StorageAccountInfo
            {
                DisplayName = user.Result.Firstname + " " + user.Result.Lastname,
                Id = user.Result.Id
            };
        }

        /// <summary>
        /// Gets the id by the specified path
        /// </summary>
        /// <param name="id">Identifier</param>
        /// <param name="path">Path</param>
        /// <returns>The identifier as a combination of path and id</returns>
        private string GetId(string id, string path)
        {
            // Inverse of the two one-argument helpers below. For id "9" and path "/a" it returns
            // "9:/a".
            return id + ":" + path;
        }

        /// <summary>
        /// Gets the id by the specified path
        /// </summary>
        /// <param name="path">Path</param>
        /// <returns>The identifier as a combination of path and id</returns>
        private string GetId(string path)
        {
            // Any id that does not split into exactly two parts yields an empty string; a path
            // holding its own ':' counts as that case.
            string[] splittedId = path.Split(new[] { ":" }, StringSplitOptions.None);
            string returnId = string.Empty;
            if (splittedId.Length == 2)
            {
                returnId = splittedId[0];
            }
            return returnId;
        }

        /// <summary>
        /// Gets the path by the specified id
        /// </summary>
        /// <param name="id">Identifier</param>
        /// <returns>The path</returns>
        private string GetPath(string id)
        {
            // Returns the part after ':' under the same two-part rule; otherwise empty, which
            // points at the root path.
            string[] splittedId = id.Split(new[] { ":" }, StringSplitOptions.None);
            string returnPath = string.Empty;
            if (splittedId.Length == 2)
            {
                returnPath = splittedId[1];
            }
            return returnPath;
        }
    }

    /// <summary>
    /// Json object 'item'
    /// </summary>
    public class Resource
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [JsonProperty("id")]
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets the size.
        /// </summary>
        /// <value>The size.</value>
        [JsonProperty("size")]
        public long Size
        {
            get { return this.size; }
            set { this.size = value; }
        }

        /// <summary>
        /// Gets or sets the path.
        /// </summary>
        /// <value>The path.</value>
        [JsonProperty("path")]
        public string Path
        {
            get { return this.path; }
            set { this.path = value; }
        }

        /// <summary>
        /// Gets or sets the type of the content.
        /// </summary>
        /// <value>The type of the content.</value>
        [JsonProperty("contentType")]
        public string ContentType
        {
            get { return this.contentType; }
            set { this.contentType = value; }
        }

        /// <summary>
        /// Gets or sets the sha1.
        /// </summary>
        /// <value>The sha1.</value>
        [JsonProperty("sha1")]
        public string Sha1
        {
            get { return this.sha1; }
            set { this.sha1 = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is folder.
        /// </summary>
        /// <value><c>true</c> if this instance is folder; otherwise, <c>false</c>.</value>
        [JsonProperty("folder")]
        public bool IsFolder
        {
            get { return this.isFolder; }
            set { this.isFolder = value; }
        }

        /// <summary>
        /// Gets or sets the last modified.
        /// </summary>
        /// <value>The last modified.</value>
        [JsonProperty("ssts")]
        public long LastModified
        {
            // Read from the "ssts" field and converted as ticks when listing.
            get { return this.lastModified; }
            set { this.lastModified = value; }
        }

        /// <summary>
        /// Gets or sets the create date.
        /// </summary>
        /// <value>The create date.</value>
        [JsonProperty("createDate")]
        public long CreateDate
        {
            // Converted to DateTime as ticks when listing.
            get { return this.createDate; }
            set { this.createDate = value; }
        }


        private string name;
        private string id;
        private long size;
        private string path;
        private string contentType;
        private string sha1;
        private bool isFolder;
        private long lastModified;
        private long createDate;
    }

    /// <summary>
    /// Json array class, list of Json objects 'item'
    /// </summary>
    public class ResourceList
    {
        /// <summary>
        /// Gets or sets the resources.
        /// </summary>
        /// <value>The resources.</value>
        [JsonProperty("result")]
        public List<Resource> Resources
        {
            get { return this.resources; }
            set { this.resources = value; }
        }


        /// <summary>
        /// Null when the reply has no "result" array; callers check for it.
        /// </summary>
        private List<Resource> resources;
    }

    /// <summary>
    /// Json object 'server'
    /// </summary>
    public class Server
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [JsonProperty("id")]
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has image.
        /// </summary>
        /// <value><c>true</c> if this instance has image; otherwise, <c>false</c>.</value>
        [JsonProperty("hasImage")]
        public bool HasImage
        {
            get { return this.hasImage; }
            set { this.hasImage = value; }
        }

        private string name;
        private string id;
        private bool hasImage;
    }

    /// <summary>
    /// Json array class, list of Json objects 'server'
    /// </summary>
    public class ServerList
    {
        /// <summary>
        /// Gets or sets the servers.
        /// </summary>
        /// <value>The servers.</value>
        [JsonProperty("result")]
        public List<Server> Servers
        {
            get { return this.servers; }
            set { this.servers = value; }
        }

        private List<Server> servers;
    }

    /// <summary>
    /// Json object 'fileCreate'
    /// </summary>
    public class UploadCreation
    {
        /// <summary>
        /// Gets or sets the result.
        /// </summary>
        /// <value>The result.</value>
        [JsonProperty("result")]
        public string Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// The upload id returned by the create step and sent back in later steps.
        /// </summary>
        private string result;
    }

    /// <summary>
    /// Json object 'fileTransmission'
    /// </summary>
    public class UploadTransmission
    {
        /// <summary>
        /// Gets or sets any result.
        /// </summary>
        /// <value>Any result.</value>
        [JsonProperty("result")]
        public bool Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        /// <summary>
        /// False when the field is missing, which the upload treats as a failed transfer.
        /// </summary>
        private bool result;
    }

    /// <summary>
    /// Json object 'whoami'
    /// </summary>
    public class User
    {
        /// <summary>
        /// Gets or sets the user result.
        /// </summary>
        /// <value>The user result.</value>
        [JsonProperty("result")]
        public UserResult Result
        {
            get { return this.result; }
            set { this.result = value; }
        }

        private UserResult result;
    }

    /// <summary>
    /// Json object 'whoami.result'
    /// </summary>
    public class UserResult
    {
        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [JsonProperty("id")]
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets the email.
        /// </summary>
        /// <value>The email.</value>
        [JsonProperty("email")]
        public string Email
        {
            get { return this.email; }
            set { this.email = value; }
        }

        /// <summary>
        /// Gets or sets the lastname.
        /// </summary>
        /// <value>The lastname.</value>
        [JsonProperty("lastname")]
        public string Lastname
        {
            get { return this.lastname; }
            set { this.lastname = value; }
        }

        /// <summary>
        /// Gets or sets the firstname.
        /// </summary>
        /// <value>The firstname.</value>
        [JsonProperty("firstname")]
        public string Firstname
        {
            get { return this.firstname; }
            set { this.firstname = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has avatar.
        /// </summary>
        /// <value><c>true</c> if this instance has avatar; otherwise, <c>false</c>.</value>
        [JsonProperty("hasAvatar")]
        public bool HasAvatar
        {
            get { return this.hasAvatar; }
            set { this.hasAvatar = value; }
        }


        private string id;
        private string email;
        private string lastname;
        private string firstname;
        private bool hasAvatar;
    }


    /// <summary>
    /// Json object 'workspace'
    /// </summary>
    public class Workspace
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        [JsonProperty("name")]
        public string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        /// <summary>
        /// Gets or sets the id.
        /// </summary>
        /// <value>The id.</value>
        [JsonProperty("id")]
        public string Id
        {
            get { return this.id; }
            set { this.id = value; }
        }

        /// <summary>
        /// Gets or sets the permission.
        /// </summary>
        /// <value>The permission.</value>
        [JsonProperty("permission")]
        public string Permission
        {
            get { return this.permission; }
            set { this.permission = value; }
        }

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        /// <value>The text.</value>
        [JsonProperty("text")]
        public string Text
        {
            get { return this.text; }
            set { this.text = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is writable.
        /// </summary>
        /// <value><c>true</c> if this instance is writable; otherwise, <c>false</c>.</value>
        [JsonProperty("writable")]
        public bool Writable
        {
            get { return this.writable; }
            set { this.writable = value; }
        }

        /// <summary>
        /// Gets or sets the edit date.
        /// </summary>
        /// <value>The edit date.</value>
        [JsonProperty("editDate")]
        public long EditDate
        {
            get { return this.editDate; }
            set { this.editDate = value; }
        }

        private string name;
        private string id;
        private string permission;
        private string text;
        private bool writable;
        private long editDate;
    }

    /// <summary>
    /// Json array class, list of Json objects 'workspace'
    /// </summary>
    public class WorkspaceList
    {
        /// <summary>
        /// Gets or sets the workspaces.
        /// </summary>
        /// <value>The workspaces.</value>
        [JsonProperty("result")]
        public List<Workspace> Workspaces
        {
            get { return this.workspaces; }
            set { this.workspaces = value; }
        }

        private List<Workspace> workspaces;
    }
}
