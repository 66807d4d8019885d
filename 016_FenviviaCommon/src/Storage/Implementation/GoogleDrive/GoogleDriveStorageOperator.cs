/*
 * Performs cloud storage operations against the Google Drive v2 REST API. Each operation builds an
 * HTTP request and attaches authorization through the Google Drive authenticator. It then runs the
 * request through the base class Execute and deserializes the JSON reply into File, FileList or
 * AccountInfoResponse models. Folders are told apart from files only by the Drive folder MIME
 * type. CopyFile copies in place and then calls MoveFile, while CopyDirectory creates a folder and
 * recurses over its paginated children. MoveFile and RenameFile read the entry with Get, change it
 * and send it back through Patch, and the directory variants of move, rename and delete delegate
 * to the file variants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;
using Fenvivia.Common.Serialization;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Newtonsoft.Json;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;


namespace Fenvivia.Common.Storage.Implementation.GoogleDrive
{
	public class GoogleDriveStorageOperator : AbstractCloudStorageOperator
	{
		/// <summary>
		/// IsOperationAllowed reports true only for the seven operations listed here; any other
		/// operation yields false.
		/// </summary>
		private readonly List<StorageOperations> _allowedOperations = new List<StorageOperations>(new[]
		{
			StorageOperations.CheckOnlineConnected,
			StorageOperations.CopyFile,
			StorageOperations.CopyFolder,
			StorageOperations.MoveFile,
			StorageOperations.MoveFolder,
			StorageOperations.RenameFile,
			StorageOperations.RenameFolder
		});

		public GoogleDriveStorageOperator(GoogleDriveStorageAuthenticator authenticator)
			: base(authenticator) {}

		/// <summary>
		/// The id root is passed to the files endpoints as the top folder; the setter throws
		/// NotSupportedException, so the root cannot be reassigned.
		/// </summary>
		public override string RootId
		{
			get { return "root"; }
			set { throw new NotSupportedException(); }
		}

		public override string RootName
		{
			get { return "root"; }
		}

		public override bool IsOperationAllowed(StorageOperations operation)
		{
			var isSupported = _allowedOperations.Contains(operation);

			return isSupported;
		}

		/// <summary>
		/// Uploads a local file as one multipart request. When existingId is given, the content is
		/// replaced with PUT. Otherwise a search by parent and title decides between overwriting a
		/// single match and creating a new file with POST.
		/// </summary>
		public override void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
		{
			HttpUploadRequest request;

			var fileName = Path.GetFileName(fileToUploadPath);

			if (existingId != null)
			{
				request = new HttpUploadRequest(HttpMethod.PUT, "https://www.googleapis.com/upload/drive/v2/files/" + existingId, progress);
			}
			else
			{
				// Single quotes are backslash-escaped so the id and title can sit inside the
				// quoted literals of the Drive query; for example, a title of O'Neil.txt becomes
				// O\'Neil.txt.
				var searchParentId = parentId.Replace("'", @"\'");
				var searchTitle = fileName.Replace("'", @"\'");

				var searchText = "'" + searchParentId + "' in parents and title = '" + searchTitle + "'";

				var searchRequest = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files");

				searchRequest.AddParameter("q", searchText);
				// Only item ids are requested, because the number of matches and the first id are
				// all that is read.
				searchRequest.AddParameter("fields", "items(id)");

				((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(searchRequest);

				var searchResponse = Execute(searchRequest, cancellationToken);

				var searchResult = JsonConvert.DeserializeObject<FileList>(((StringContent) searchResponse.Content).ContentString);

				// Exactly one match is overwritten. Zero matches, or two or more same-titled files
				// in that parent, lead to a new file being created.
				if (searchResult.Files.Length == 1)
				{
					existingId = searchResult.Files[0].Id;
					request = new HttpUploadRequest(HttpMethod.PUT, "https://www.googleapis.com/upload/drive/v2/files/" + existingId, progress);
				}
				else
				{
					request = new HttpUploadRequest(HttpMethod.POST, "https://www.googleapis.com/upload/drive/v2/files", progress);
				}
			}

			// The multipart body carries the metadata and the bytes in a single call. The JSON
			// metadata part is added first and the file content second.
			request.AddParameter("uploadType", "multipart");

			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			// The metadata sets the title from the local file name and the single parent. On the
			// PUT path these values are also sent again for the existing file.
			var file = new File();
			file.Title = fileName;
			file.Parents = new[]
			{
				new Parent {Id = parentId}
			};

			var fileAsJson = JsonConvert.SerializeObject(file);

			var fileContent = new StringContent(fileAsJson);
			fileContent.AddHeader("Content-Type", "application/json");

			var fileStream = new FileContent(fileToUploadPath);

			var multipartContent = new MultipartContent();
			multipartContent.AddContent(fileContent);
			multipartContent.AddContent(fileStream);

			request.Content = multipartContent;

			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Downloading takes two round trips. The metadata read supplies DownloadUrl, which is then
		/// fetched with the same authorization and written to targetPath.
		/// </summary>
		public override void Download(IStorageEntryInfo info, string targetPath, IProgress<long> progress, CancellationToken cancellationToken)
		{
			var metadataRequest = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files/" + info.Id);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(metadataRequest);

			var metadataResponse = Execute(metadataRequest, cancellationToken);

			var metadataFile = JsonConvert.DeserializeObject<File>(((StringContent) metadataResponse.Content).ContentString);

			var request = new HttpDownloadRequest(metadataFile.DownloadUrl, targetPath, progress, HttpMethod.GET);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			Execute(request, cancellationToken);
		}

		/// <summary>
		/// An id that resolves to a folder counts as not a file. A ResourceNotFoundException from
		/// Execute maps to false, and any other failure propagates.
		/// </summary>
		public override bool FileExists(string id, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files/" + id);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			try
			{
				var response = Execute(request, cancellationToken);
				var file = JsonConvert.DeserializeObject<File>(((StringContent) response.Content).ContentString);

				if (file.MimeType == "application/vnd.google-apps.folder")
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
		/// Mirror of FileExists: the result is true only when the entry carries the folder MIME
		/// type.
		/// </summary>
		public override bool DirectoryExists(string id, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files/" + id);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			try
			{
				var response = Execute(request, cancellationToken);
				var file = JsonConvert.DeserializeObject<File>(((StringContent) response.Content).ContentString);

				if (file.MimeType != "application/vnd.google-apps.folder")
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
		/// No request body is sent with the copy call, so the copy gets its target parent
		/// afterwards, when MoveFile runs on the id returned for the copy.
		/// </summary>
		public override void CopyFile(string id, string targetParentId, CancellationToken cancellationToken)
		{
			var copyRequest = new HttpRequest(HttpMethod.POST, "https://www.googleapis.com/drive/v2/files/" + id + "/copy");
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(copyRequest);

			var copyResponse = Execute(copyRequest, cancellationToken);

			var content = ((StringContent) copyResponse.Content).ContentString;
			var copiedFile = JsonConvert.DeserializeObject<File>(content);

			MoveFile(copiedFile.Id, targetParentId, cancellationToken);
		}

		/// <summary>
		/// Recursive copy. The source folder's title is read, a folder with that title is created
		/// under targetParentId, and every child is then listed page by page and copied into the
		/// new folder, with subfolders handled by recursion.
		/// </summary>
		public override void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
		{
			var folderInfoRequest = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files/" + id);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(folderInfoRequest);

			var folderInfoResponse = Execute(folderInfoRequest, cancellationToken);
			var folderInfo = JsonConvert.DeserializeObject<File>(((StringContent) folderInfoResponse.Content).ContentString);

			var clonedLocation = CreateDirectory(targetParentId, folderInfo.Title, cancellationToken);
			var cloneFrom = id.Replace("'", @"\'");
			// The query has no trashed filter, so every child returned by the listing is copied.
			var searchText = "'" + cloneFrom + "' in parents";

			string nextPageToken = null;
			var items = new List<File>();

			// Pages are fetched until a response has no NextPageToken. Each page's token is sent
			// as pageToken on the next request.
			do
			{
				var searchRequest = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files");
				searchRequest.AddParameter("q", searchText);

				if (nextPageToken != null)
				{
					searchRequest.AddParameter("pageToken", nextPageToken);
				}

				searchRequest.AddParameter("fields", "items(createdDate,downloadUrl,fileSize,id,labels(hidden,trashed),lastViewedByMeDate,mimeType,modifiedDate,parents(id,isRoot),title)");

				((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(searchRequest);

				var searchResponse = Execute(searchRequest, cancellationToken);

				var fileList = JsonConvert.DeserializeObject<FileList>(((StringContent) searchResponse.Content).ContentString);
				items.AddRange(fileList.Files);

				nextPageToken = fileList.NextPageToken;
			} while (nextPageToken != null);


			foreach (var entry in items)
			{
				var isDirectory = entry.MimeType.Equals("application/vnd.google-apps.folder");
				if (isDirectory)
				{
					CopyDirectory(entry.Id, clonedLocation, cancellationToken);
				}
				else
				{
					CopyFile(entry.Id, clonedLocation, cancellationToken);
				}
			}
		}

		/// <summary>
		/// Replaces the file's whole parent list with a single parent built from the target's
		/// metadata, then sends the file back through Patch.
		/// </summary>
		public override void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
		{
			var file = Get(id, cancellationToken);
			var target = Get(targetParentId, cancellationToken);

			//Seems like 1 File can have 0 or 1 Parents. Currently we won't support multiparenting

			file.Parents = new Parent[1];

			// A target whose Parents array is empty, such as the top folder, gives isRoot true and
			// a null ParentLink. Otherwise ParentLink takes the SelfLink of the target's first
			// parent.
			var isRoot = target.Parents.Length == 0;
			file.Parents[0] = new Parent
			{
				Id = target.Id,
				IsRoot = isRoot,
				Kind = target.Kind,
				SelfLink = target.SelfLink,
				ParentLink = isRoot ? null : target.Parents[0].SelfLink
			};

			// Patch serializes the entire File that Get returned, so every field read above is
			// sent back, not only the parents.
			Patch(file, cancellationToken);
		}

		public override void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
		{
			MoveFile(id, targetParentId, cancellationToken);
		}

		/// <summary>
		/// Follows the same read, modify and patch pattern as MoveFile, changing only Title locally
		/// before sending.
		/// </summary>
		public override void RenameFile(string id, string name, CancellationToken cancellationToken)
		{
			var file = Get(id, cancellationToken);
			file.Title = name;

			Patch(file, cancellationToken);
		}

		public override void RenameDirectory(string id, string name, CancellationToken cancellationToken)
		{
			RenameFile(id, name, cancellationToken);
		}

		/// <summary>
		/// A DELETE on the id. Folders go through the same call via DeleteDirectory.
		/// </summary>
		public override void DeleteFile(string id, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.DELETE, "https://www.googleapis.com/drive/v2/files/" + id);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			Execute(request, cancellationToken);
		}

		public override void DeleteDirectory(string id, CancellationToken cancellationToken)
		{
			DeleteFile(id, cancellationToken);
		}

		/// <summary>
		/// A folder is created as a file with the folder MIME type and one parent, and the new id
		/// is taken from the created resource in the response. Existing names are not checked, so
		/// two calls with the same name create two folders.
		/// </summary>
		public override string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.POST, "https://www.googleapis.com/drive/v2/files");

			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			request.AddHeader("Content-Type", "application/json");
			var file = new File
			{
				Title = name,
				MimeType = "application/vnd.google-apps.folder",
				Parents = new[]
				{
					new Parent
					{
						Id = parentId
					}
				}
			};
			request.Content = new StringContent(JsonConvert.SerializeObject(file));
			var response = Execute(request, cancellationToken);
			var createdFolder = JsonConvert.DeserializeObject<File>(((StringContent) response.Content).ContentString);
			var id = createdFolder.Id;

			return id;
		}

		/// <summary>
		/// The reply is parsed into a plain dictionary rather than a File and mapped through
		/// ReadStorageEntryInfo. A trashed entry comes back null from there and is reported as
		/// ResourceNotFoundException, the same as a missing id.
		/// </summary>
		public override StorageEntryInfo GetMetadata(string id, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.GET, string.Format(@"https://www.googleapis.com/drive/v2/files/{0}", id));
			request.AddParameter("fields", "createdDate,downloadUrl,fileSize,id,labels(hidden,trashed),lastViewedByMeDate,mimeType,modifiedDate,parents(id,isRoot),title");
			request.AddParameter("supportsTeamDrives", "true");

			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			var response = Execute(request, cancellationToken);
			var json = JsonParser.Instance.ReadDictionary(((StringContent) response.Content).ContentString);

			// Passing null as parentId means the parent is taken only from the parents array in
			// the reply.
			var info = ReadStorageEntryInfo(json, null);
			if (info == null)
			{
				throw new ResourceNotFoundException();
			}
			return info;
		}

		/// <summary>
		/// Lists a folder's children in three steps: check that the id is a folder, page through
		/// the parent query, then convert each File to StorageEntryInfo. Non-folders without a
		/// DownloadUrl and trashed entries are skipped.
		/// </summary>
		public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
		{
			// A missing id and a file id both end in NotAFolderException, because DirectoryExists
			// returns false for either.
			if (!DirectoryExists(parentId, cancellationToken))
			{
				throw new NotAFolderException();
			}

			var searchId = parentId.Replace("'", @"\'");
			var searchText = "'" + searchId + "' in parents";

			string nextPageToken = null;
			var items = new List<File>();

			do
			{
				var request = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files");
				request.AddParameter("q", searchText);

				if (nextPageToken != null)
				{
					request.AddParameter("pageToken", nextPageToken);
				}

				request.AddParameter("fields", "items(createdDate,downloadUrl,editable,fileSize,id,labels(hidden,trashed),lastViewedByMeDate,mimeType,modifiedDate,parents(id,isRoot),title)");

				((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

				var response = Execute(request, cancellationToken);

				var fileList = JsonConvert.DeserializeObject<FileList>(((StringContent) response.Content).ContentString);
				items.AddRange(fileList.Files);

				nextPageToken = fileList.NextPageToken;
			} while (nextPageToken != null);

			var infos = new List<StorageEntryInfo>();
			foreach (var entry in items)
			{
				var isDirectory = entry.MimeType == "application/vnd.google-apps.folder";
				// Folders get size 0. A file size that is missing or not numeric gives -1; for
				// example, "2048" parses to 2048.
				var entryFileSize = isDirectory ? 0 : long.TryParse(entry.FileSize, out var fileSize) ? fileSize : -1;
				// Dates fall back in a chain: modifiedAt stays at the DateTime default when
				// absent, and both the access and the creation time fall back to modifiedAt.
				var modifiedAt = default(DateTime);
				if (entry.ModifiedDate != null)
				{
					modifiedAt = DateTimeHelper.SafeParse(entry.ModifiedDate);
				}
				var accessedAt = modifiedAt;
				if (entry.LastViewedByMeDate != null)
				{
					accessedAt = DateTimeHelper.SafeParse(entry.LastViewedByMeDate);
				}
				var createdAt = modifiedAt;
				if (entry.CreatedDate != null)
				{
					createdAt = DateTimeHelper.SafeParse(entry.CreatedDate);
				}
				var attributes = FileAttributes.None;
				if (isDirectory)
				{
					attributes = attributes | FileAttributes.Directory;
				}
				else if (string.IsNullOrWhiteSpace(entry.DownloadUrl))
				{
					// A non-folder without a download URL is left out of the listing entirely.
					continue;
				}
				// The Hidden label maps to the Hidden attribute, and a false Editable flag, which
				// this method's fields mask requests, maps to ReadOnly.
				if (entry.Labels.Hidden)
				{
					attributes = attributes | FileAttributes.Hidden;
				}
				if (!entry.Editable)
				{
					attributes = attributes | FileAttributes.ReadOnly;
				}

				// Trashed entries are dropped here, after their attributes have already been
				// built.
				if (!entry.Labels.Trashed)
				{
					infos.Add(new StorageEntryInfo(parentId, entry.Id, entry.Title, entryFileSize, accessedAt, createdAt, modifiedAt, isDirectory, attributes));
				}
			}

			return infos;
		}

		/// <summary>
		/// Maps the about resource to the user's display name and the total and used quota bytes.
		/// </summary>
		public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
		{
			var accountInfo = Get(cancellationToken);
			var storageAccountInfo = new StorageAccountInfo
			{
				DisplayName = accountInfo.User.DisplayName,
				QuotaTotal = accountInfo.QuotaBytesTotal,
				QuotaUsed = accountInfo.QuotaBytesUsed
			};

			return storageAccountInfo;
		}

		/// <summary>
		/// Resolves a path by splitting it on the platform directory separator and walking down
		/// from the account's root folder. At each level the children are listed and the first
		/// child whose name equals the next segment is taken. For example, with / as the separator,
		/// Docs/a.txt lists root and picks Docs, then lists Docs and picks a.txt.
		/// </summary>
		public override StorageEntryInfo GetStorageEntryInfoFromPath(string path, CancellationToken cancellationToken)
		{
			var names = path.Split(Path.DirectorySeparatorChar);

			var accountInfo = Get(cancellationToken);
			var currentParent = accountInfo.RootFolderId;

			StorageEntryInfo nextParent = null;

			// Split returns at least one element, so the loop runs at least once. A segment with
			// no matching child throws ResourceNotFoundException, and when names repeat in a
			// folder the first listed entry wins.
			while (names.Length > 0)
			{
				var children = GetChildrenInfo(currentParent, cancellationToken);
				nextParent = children.FirstOrDefault(child => child.Name == names[0]);

				if (nextParent == null)
				{
					throw new ResourceNotFoundException();
				}

				currentParent = nextParent.Id;
				names = names.Skip(1).ToArray();
			}

			return nextParent;
		}

		/// <summary>
		/// Grants read access to anyone by posting a permission, then reads the file again and
		/// returns its WebContentLink. The permission is posted before the read.
		/// </summary>
		public override string GetPublicLink(string id, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.POST, string.Format(@"https://www.googleapis.com/drive/v2/files/{0}/permissions", id));

			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			request.AddHeader("Content-Type", "application/json");
			request.Content = new StringContent(@"{""role"":""reader"",""type"":""anyone""}");

			Execute(request, cancellationToken);

			var fileInfoRequest = new HttpRequest(HttpMethod.GET, string.Format("{0}/{1}", "https://www.googleapis.com/drive/v2/files", id));

			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(fileInfoRequest);

			var response = Execute(fileInfoRequest, cancellationToken);

			var content = ((StringContent) response.Content).ContentString;
			var fileInfo = JsonConvert.DeserializeObject<File>(content);

			var link = fileInfo.WebContentLink;

			return link;
		}

		/// <summary>
		/// Fetches the about resource, which supplies the user, the quota and the root folder id.
		/// </summary>
		private AccountInfoResponse Get(CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/about");
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			var response = Execute(request, cancellationToken);

			var content = ((StringContent) response.Content).ContentString;
			var accountInfoResponse = JsonConvert.DeserializeObject<AccountInfoResponse>(content);

			return accountInfoResponse;
		}

		/// <summary>
		/// Fetches the full file resource without a fields mask, as used by the read, modify and
		/// patch operations.
		/// </summary>
		private File Get(string id, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.GET, "https://www.googleapis.com/drive/v2/files/" + id);
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			var response = Execute(request, cancellationToken);

			var file = JsonConvert.DeserializeObject<File>(((StringContent) response.Content).ContentString);

			return file;
		}

		/// <summary>
		/// Sends the serialized File as a PATCH addressed by file.Id. The Content-Type header is
		/// set on the content object, not on the request.
		/// </summary>
		private void Patch(File file, CancellationToken cancellationToken)
		{
			var request = new HttpRequest(HttpMethod.PATCH, Path.Combine("https://www.googleapis.com/drive/v2/files", file.Id));
			((GoogleDriveStorageAuthenticator) Authenticator).AddAuthorization(request);

			request.Content = new StringContent(JsonConvert.SerializeObject(file));
			request.Content.AddHeader("Content-Type", "application/json");
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Maps a loosely typed JSON dictionary to StorageEntryInfo. The parent comes from the
		/// first element of parents when that key is present, otherwise from parentId. An empty
		/// parents list gives a null parent.
		/// </summary>
		[CanBeNull]
		private StorageEntryInfo ReadStorageEntryInfo(Dictionary<string, object> json, string parentId)
		{
			var fileId = (string) json.Get("id");
			var name = (string) json.Get("title");
			var isDirectory = (string) json.Get("mimeType") == "application/vnd.google-apps.folder";

			// A labels object whose trashed value is true makes the entry excluded, and null
			// is returned.
			var labelsJson = json.Get("labels") as Dictionary<string, object>;
			var labels = labelsJson != null && labelsJson.Get("trashed") != null && Convert.ToBoolean(labelsJson.Get("trashed"));
			if (labels)
			{
				return null;
			}

			var folderParent = parentId;
			if (json.Get("parents") != null)
			{
				var parents = (List<object>) json.Get("parents");

				folderParent = (string) ((Dictionary<string, object>) parents.FirstOrDefault())?.Get("id");
			}

			// Size follows the same rule as in GetChildrenInfo: 0 for folders, the parsed value
			// for numeric sizes and -1 otherwise.
			var fileSize = isDirectory ? 0L : long.TryParse((string) json.Get("fileSize"), out long val) ? val : -1L;
			// These casts assume the parser produced DateTime values. A missing modified date
			// fails here, a missing last-viewed date falls back to the modified date, and a
			// missing created date falls back to default.
			var modifiedAt = (DateTime) json.Get("modifiedDate");
			var accessedAt = json.Get("lastViewedByMeDate") != null ? (DateTime) json.Get("lastViewedByMeDate") : modifiedAt;
			var createdAt = json.ContainsKey("createdDate") ? (DateTime) json.Get("createdDate") : default(DateTime);

			var attributes = FileAttributes.None;

			if (isDirectory)
			{
				attributes = attributes | FileAttributes.Directory;
			}

			// ReadOnly is added only when a capabilities object is present and its canEdit value
			// is null. Without capabilities, no ReadOnly flag is set.
			if (json.Get("capabilities") != null)
			{
				var capabilities = (Dictionary<string, object>) json.Get("capabilities");

				if (capabilities["canEdit"] == null)
				{
					attributes = attributes | FileAttributes.ReadOnly;
				}
			}

			return new StorageEntryInfo(folderParent, fileId, name, fileSize, accessedAt, createdAt, modifiedAt, isDirectory, attributes);
		}
	}
}
