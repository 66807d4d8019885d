/*
 * Maps generic cloud-storage operations onto Egnyte public API v1 HTTP calls for one account
 * subdomain. Every method builds a URL from the domain and a slash-separated path that serves as
 * the entry id, adds authorization through the authenticator, and runs the request with the base
 * class Execute under the caller's cancellation token. Existence checks and listing read the
 * response as string content and deserialize it into EgnyteFile or EgnyteFolder. Copy, move,
 * rename and folder creation POST a small JSON action body to the fs endpoint, and deletion sends
 * DELETE. Folder ids end in "/" and file ids do not, and the name-splitting in the directory
 * methods depends on that trailing slash.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Newtonsoft.Json;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Implementation.Egnyte;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using Path = Fenvivia.Common.IO.Path;

internal sealed class EgnyteStorageOperator : AbstractCloudStorageOperator
{
  /// <summary>
  /// Subdomain placed before ".egnyte.com" in every request URL; GetAccountInfo also reports it as
  /// the account id and display name.
  /// </summary>
  private string Domain { [DebuggerStepThrough] get; [DebuggerStepThrough] set; }

  /// <summary>
  /// IsOperationAllowed returns false for any StorageOperations value not in this list, whether or
  /// not this class overrides the matching method.
  /// </summary>
  private readonly List<StorageOperations> mySupportedOperations = new List<StorageOperations>(new[]
  {
    StorageOperations.CheckOnlineConnected,
    StorageOperations.CopyFile,
    StorageOperations.CopyFolder,
    StorageOperations.MoveFile,
    StorageOperations.MoveFolder,
    StorageOperations.RenameFile,
    StorageOperations.RenameFolder
  });

  public EgnyteStorageOperator(EgnyteStorageAuthenticator authenticator, string domain) : base(authenticator)
  {
    Domain = domain;
  }

  /// <summary>
  /// The root path "/" doubles as the root id, and folder ids are built by appending names to it;
  /// assigning a different root throws NotSupportedException.
  /// </summary>
  public override string RootId
  {
    get { return "/"; }
    set { throw new NotSupportedException(); }
  }

  public override string RootName
  {
    get { return "/"; }
  }

  /// <summary>
  /// Starts the query string with "?", so callers add further parameters with "&amp;"; the date
  /// value is the current UTC time, which makes the URL differ between calls.
  /// </summary>
  private string GetUriSuffix()
  {
    return "?bx_supportLinks=false&date=" + DateTime.UtcNow.ToString();
  }

  public override bool IsOperationAllowed(StorageOperations operation)
  {
    var result = mySupportedOperations.Contains(operation);
    return result;
  }

  /// <summary>
  /// The URL is the fs-content endpoint followed directly by fileName and then the name
  /// Path.GetFileName returns for localFile, with no separator added, so fileName must start and
  /// end with "/", e.g. "/Shared/" and a.txt give .../fs-content/Shared/a.txt.
  /// </summary>
  public override void Upload(string remoteParentId, string fileName, string localFile, IProgress<long> progress, CancellationToken cancellationToken)
  {
    var requestUrl = string.Format("https://{0}.egnyte.com/pubapi/v1/fs-content", Domain) + fileName + Path.GetFileName(localFile);

    var request = new HttpUploadRequest(Fenvivia.Common.Http.HttpMethod.POST, requestUrl, progress);
    Authenticator.AddAuthorization(request);
    request.Content = new FileContent(localFile);

    Execute(request, cancellationToken);
  }

  /// <summary>
  /// remoteEntry.Id is the entry's full path, appended straight to the fs-content endpoint;
  /// HttpDownloadRequest receives localFile and the progress sink for the body.
  /// </summary>
  public override void Download(IStorageEntryInfo remoteEntry, string localFile, IProgress<long> progress, CancellationToken cancellationToken)
  {
    var requestUrl = string.Format("https://{0}.egnyte.com/pubapi/v1/fs-content", Domain) + remoteEntry.Id + GetUriSuffix();

    var request = new HttpDownloadRequest(requestUrl, localFile, progress, HttpMethod.GET);
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  /// <summary>
  /// True only when the metadata deserializes to a non-null entry that is not a folder; a
  /// ResourceNotFoundException means false, and any other failure propagates to the caller.
  /// </summary>
  public override bool FileExists(string path, CancellationToken cancellationToken)
  {
    EgnyteFile file;
    try
    {
      var request = new HttpRequest(HttpMethod.GET, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + path + GetUriSuffix());
      Authenticator.AddAuthorization(request);

      var response = Execute(request, cancellationToken);
      // The cast requires the response content to be StringContent; any other content type throws
      // InvalidCastException here.
      var result = ((StringContent) response.Content).ContentString;
      file = JsonConvert.DeserializeObject<EgnyteFile>(result);

      return file != null && !file.IsFolder;
    }
    catch (ResourceNotFoundException)
    {
      return false;
    }
  }

  /// <summary>
  /// Same metadata lookup as FileExists but with list_content=false, so the folder's children are
  /// not requested; true only for a non-null entry flagged as a folder.
  /// </summary>
  public override bool DirectoryExists(string path, CancellationToken cancellationToken)
  {
    EgnyteFolder folder;
    try
    {
      var request = new HttpRequest(HttpMethod.GET, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + path + GetUriSuffix() + "&list_content=false");
      Authenticator.AddAuthorization(request);

      var response = Execute(request, cancellationToken);
      var result = ((StringContent) response.Content).ContentString;
      folder = JsonConvert.DeserializeObject<EgnyteFolder>(result);

      return folder != null && folder.IsFolder;
    }
    catch (ResourceNotFoundException)
    {
      return false;
    }
  }

  public override void CopyFile(string sourceFilePath, string destinationPath, CancellationToken cancellationToken)
  {
    //POST uri: https://{site-subdomain}.egnyte.com/pubapi/v1/fs/Shared/file.jpg
    //Content type: application/json
    //{"action" : "copy", "destination" : "/Shared/New Folder/file.jpg"}
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + sourceFilePath);
    // The destination is destinationPath plus the source's last segment, e.g. "/Shared/file.jpg"
    // to "/Shared/New Folder/" gives "/Shared/New Folder/file.jpg", so destinationPath must end
    // with "/"; both paths are inserted into the JSON text as-is.
    var requestBody = new StringContent("{\"action\" : \"copy\", \"destination\" : \"" + destinationPath + sourceFilePath.Substring(sourceFilePath.LastIndexOf("/") + 1) + "\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void CopyDirectory(string sourceDirectoryPath, string destinationPath, CancellationToken cancellationToken)
  {
    //sourceDirectoryPath
    //- File: /Shared/file.jpg
    //- Folder: /Shared/New Folder/

    var sourceFileOrFolderName = sourceDirectoryPath.Substring(0, sourceDirectoryPath.Length - 1);
    // The trailing slash has already been dropped, so this takes the last segment: "/Shared/New
    // Folder/" becomes "/Shared/New Folder" and then "New Folder". An empty source path makes the
    // previous line throw ArgumentOutOfRangeException.
    sourceFileOrFolderName = sourceFileOrFolderName.Substring(sourceFileOrFolderName.LastIndexOf("/") + 1);

    //POST uri: https://{site-subdomain}.egnyte.com/pubapi/v1/fs/Shared/file.jpg
    //Content type: application/json
    //{"action" : "copy", "destination" : "/Shared/New Folder/file.jpg"}
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + sourceDirectoryPath);
    // Destination is destinationPath plus the folder name, with no trailing slash, e.g. "/Backup/"
    // gives "/Backup/New Folder".
    var requestBody = new StringContent("{\"action\" : \"copy\", \"destination\" : \"" + destinationPath + sourceFileOrFolderName + "\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void MoveFile(string sourceFilePath, string destinationPath, CancellationToken cancellationToken)
  {
    //POST uri: https://{site-subdomain}.egnyte.com/pubapi/v1/fs/Shared/file.jpg
    //Content type: application/json
    //{"action" : "move", "destination" : "/Shared/New Folder/file.jpg"}
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + sourceFilePath);
    // Same destination building as CopyFile; only the action is "move".
    var requestBody = new StringContent("{\"action\" : \"move\", \"destination\" : \"" + destinationPath + sourceFilePath.Substring(sourceFilePath.LastIndexOf("/") + 1) + "\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void MoveDirectory(string sourceDirectoryPath, string destinationPath, CancellationToken cancellationToken)
  {
    //sourceDirectoryPath
    //- File: /Shared/file.jpg
    //- Folder: /Shared/New Folder/

    var sourceFileOrFolderName = sourceDirectoryPath.Substring(0, sourceDirectoryPath.Length - 1);
    // Same name extraction as CopyDirectory: "/Shared/New Folder/" yields "New Folder".
    sourceFileOrFolderName = sourceFileOrFolderName.Substring(sourceFileOrFolderName.LastIndexOf("/") + 1);

    //POST uri: https://{site-subdomain}.egnyte.com/pubapi/v1/fs/Shared/file.jpg
    //Content type: application/json
    //{"action" : "move", "destination" : "/Shared/New Folder/file.jpg"}
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + sourceDirectoryPath);
    var requestBody = new StringContent("{\"action\" : \"move\", \"destination\" : \"" + destinationPath + sourceFileOrFolderName + "\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void RenameFile(string sourceFilePath, string destinationName, CancellationToken cancellationToken)
  {
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + sourceFilePath);
    // A rename is a move within the same parent, and the prefix keeps the slash, e.g.
    // "/Shared/file.jpg" renamed to "new.jpg" moves it to "/Shared/new.jpg".
    var requestBody = new StringContent("{\"action\" : \"move\", \"destination\" : \"" + sourceFilePath.Substring(0, sourceFilePath.LastIndexOf("/") + 1) + destinationName + "\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void RenameDirectory(string sourceDirectoryPath, string destinationName, CancellationToken cancellationToken)
  {
    //sourceDirectoryPath
    //- File: /Shared/file.jpg
    //- Folder: /Shared/New Folder/

    var sourceFileOrFolderParentPath = sourceDirectoryPath.Substring(0, sourceDirectoryPath.Length - 1);
    // Strips the trailing slash, then cuts after the last remaining "/": "/Shared/New Folder/"
    // gives "/Shared/New Folder" and then "/Shared/".
    sourceFileOrFolderParentPath = sourceFileOrFolderParentPath.Substring(0, sourceFileOrFolderParentPath.LastIndexOf("/") + 1);

    //POST uri: https://{site-subdomain}.egnyte.com/pubapi/v1/fs/Shared/file.jpg
    //Content type: application/json
    //{"action" : "move", "destination" : "/Shared/New Folder/file.jpg"}
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + sourceDirectoryPath);
    // With destinationName "Renamed" the target is "/Shared/Renamed", without a trailing slash.
    var requestBody = new StringContent("{\"action\" : \"move\", \"destination\" : \"" + sourceFileOrFolderParentPath + destinationName + "\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void DeleteFile(string path, CancellationToken cancellationToken)
  {
    // No body is sent; the path alone selects the entry to delete.
    var request = new HttpRequest(HttpMethod.DELETE, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + path);
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);
  }

  public override void DeleteDirectory(string path, CancellationToken cancellationToken)
  {
    // Folders are deleted through the same DELETE on the fs endpoint, so this reuses DeleteFile.
    DeleteFile(path, cancellationToken);
  }

  /// <summary>
  /// parentId must end with "/" because folderName is appended directly; the response body is not
  /// read, and the returned id is built locally with a trailing slash, e.g. "/Shared/" and "Docs"
  /// give "/Shared/Docs/".
  /// </summary>
  public override string CreateDirectory(string parentId, string folderName, CancellationToken cancellationToken)
  {
    var request = new HttpRequest(HttpMethod.POST, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + parentId + folderName);
    var requestBody = new StringContent("{\"action\":\"add_folder\"}");
    request.Content = requestBody;
    request.AddHeader("Content-Type", "application/json");
    Authenticator.AddAuthorization(request);

    Execute(request, cancellationToken);

    var newFolderId = parentId + folderName + "/";
    return newFolderId;
  }

  public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
  {
    // list_content=true asks for the folder's child folders and files together in one response.
    var request = new HttpRequest(HttpMethod.GET, string.Format("https://{0}.egnyte.com/pubapi/v1/fs", Domain) + parentId + GetUriSuffix() + "&list_content=true");
    Authenticator.AddAuthorization(request);

    var response = Execute(request, cancellationToken);
    var result = ((StringContent) response.Content).ContentString;
    var folder = JsonConvert.DeserializeObject<EgnyteFolder>(result);

    var childrenInfos = new List<StorageEntryInfo>();
    // A null folder or a missing folder list adds nothing, so an empty folder yields an empty list
    // rather than an exception.
    if (folder != null && folder.Folders != null)
    {
      foreach (var childFolder in folder.Folders)
      {
        // Folder entries carry size 0, default dates and a trailing "/" in the id, matching the
        // ids CreateDirectory returns.
        childrenInfos.Add(new StorageEntryInfo(
          parentId: parentId,
          id: (parentId + childFolder.Name) + "/",
          fileName: childFolder.Name,
          fileSize: 0,
          created: default(DateTime),
          lastModified: default(DateTime),
          lastAccessed: default(DateTime),
          isDirectory: true,
          attributes: FileAttributes.Directory));
      }
    }

    if (folder != null && folder.Files != null)
    {
      foreach (var childFile in folder.Files)
      {
        // The single parsed LastModified value fills the created, last-modified and last-accessed
        // fields alike.
        var lastModifiedAndLocal = DateTimeHelper.SafeParse(childFile.LastModified);
        // File ids are parentId plus the name, without a trailing slash; the files come after all
        // folders in the list.
        childrenInfos.Add(new StorageEntryInfo(
          parentId: parentId,
          id: (parentId + childFile.Name),
          fileName: childFile.Name,
          fileSize: childFile.Size,
          created: lastModifiedAndLocal,
          lastModified: lastModifiedAndLocal,
          lastAccessed: lastModifiedAndLocal,
          isDirectory: false,
          attributes: FileAttributes.None));
      }
    }

    return childrenInfos;
  }

  /// <summary>
  /// No request is made; both quota fields are set to -1, and the domain serves as both id and
  /// display name.
  /// </summary>
  public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
  {
    var result = new StorageAccountInfo()
    {
      Id = Domain,
      DisplayName = Domain,
      QuotaTotal = -1,
      QuotaUsed = -1
    };

    return result;
  }
}
