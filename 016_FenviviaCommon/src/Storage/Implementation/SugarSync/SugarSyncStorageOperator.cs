using System;
using System.Collections.Generic;
using System.Security;
using System.Threading;
using System.Xml.Serialization;

using Fenvivia.Common.Http;
using Fenvivia.Common.Http.Exceptions;
using Fenvivia.Common.IO;

using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Exceptions;
using Fenvivia.Common.Storage.Helper;

namespace Fenvivia.Common.Storage.Implementation.SugarSync
{
	/// <summary>
	/// Provides the operators for SugarSync.
	/// </summary>
	public class SugarSyncStorageOperator : AbstractCloudStorageOperator
	{
		#region Fields

		private readonly string _rootId;

		private readonly List<StorageOperations> _allowedOperations = new List<StorageOperations>(new[]
		{
			StorageOperations.CheckOnlineConnected,
			StorageOperations.CopyFile,
			StorageOperations.CopyFolder,
			StorageOperations.MoveFile,
			StorageOperations.MoveFolder,
			StorageOperations.RenameFile,
			StorageOperations.RenameFolder,
		});

		#endregion

		#region Constructor

		/// <summary>
		/// Initializes new instance for a SugarSync Cloud Storage Operator.
		/// </summary>
		/// <param name="authenticator">the authenticator used to create the instance of the cloud storage operator.</param>
		/// <param name="userId">the user ID of logged in user.</param>
		public SugarSyncStorageOperator(SugarSyncStorageAuthenticator authenticator, string userId)
			: base(authenticator)
		{
			// Root is the contents listing of the user's sync folder; for userId "42" this is
			// "/user/42/folder/%3Carch_mysync/contents".
			_rootId = $"/user/{userId}/folder/%3Carch_mysync/contents";
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets the root folder ID.
		/// </summary>
		public override string RootId
		{
			get { return _rootId; }
			// The root is fixed by the user ID given at construction and cannot be reassigned.
			set { throw new NotSupportedException(); }
		}

		/// <summary>
		/// Gets the Root folder Name.
		/// </summary>
		public override string RootName => "mysync";

		#endregion

		#region Methods

		/// <summary>
		/// Checks whether the current storage provider supports the given operation (and preconditions are fulfilled, if any).
		/// </summary>
		/// <param name="operation">operation.</param>
		/// <returns>true if supported.</returns>
		public override bool IsOperationAllowed(StorageOperations operation)
		{
			// Only the operations in the list above are reported as allowed; upload, download,
			// create and delete still run when called directly.
			return _allowedOperations.Contains(operation);
		}

		/// <summary>
		/// Uploads an existing file to the cloud storage.
		/// </summary>
		/// <param name="existingId">not used here.</param>
		/// <param name="parentId">the ID of the folder to upload to.</param>
		/// <param name="fileToUploadPath">path to file to be uploaded.</param>
		/// <param name="progress">progress to be updated.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
		{
			string location;
			string fileName = Path.GetFileName(fileToUploadPath);
			// get folder contents
			HttpRequest requestFolderContents = new HttpRequest(HttpMethod.GET, parentId + "?max=500000&" + GetTimestamp());
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(requestFolderContents);
			// The parent listing is fetched only to find a file with the same name, which decides
			// between updating and creating.
			HttpResponse responseFolderContents = Execute(requestFolderContents, cancellationToken);
			string xml = ((StringContent)responseFolderContents.Content).ContentString;
			CollectionContents contents = XmlSerialization.Deserialize<CollectionContents>(xml);

			// check for existing file
			CollectionFile existingSugarSyncFile = null;
			if (contents.Files != null)
			{
				foreach (CollectionFile f in contents.Files)
				{
					// Name match is ordinal and case-sensitive, and the first match wins when
					// several files share a name.
					if (f.DisplayName.Equals(fileName))
					{
						existingSugarSyncFile = f;
						break;
					}
				}
			}

			if (existingSugarSyncFile != null)
			{
				// update existing file
				HttpRequest requestUpload1 = new HttpRequest(HttpMethod.POST, existingSugarSyncFile.Ref + "/data");
				((SugarSyncStorageAuthenticator)Authenticator).AddAuthorization(requestUpload1);
				HttpResponse responseUpload1 = Execute(requestUpload1, cancellationToken);
				// For an existing file, the Location of the data request becomes the target of the
				// content upload.
				location = responseUpload1.Headers.ContainsKey("Location") ? responseUpload1.Headers["Location"] : null;
			}
			else
			{
				// create new file
				string body = $@"<file><displayName>{SecurityElement.Escape(fileName)}</displayName><mediaType>unknown/unknown</mediaType></file>";
				StringContent content = new StringContent(body);
				HttpRequest requestUpload1 = new HttpRequest(HttpMethod.POST, parentId);
				requestUpload1.AddHeader("Content-Type", "application/xml; charset=UTF-8");
				((SugarSyncStorageAuthenticator)Authenticator).AddAuthorization(requestUpload1);
				requestUpload1.Content = content;
				HttpResponse responseUpload1 = Execute(requestUpload1, cancellationToken);
				// The Location header of the create response is the new file's address; if it is
				// absent, the upload below targets "?ts=".
				location = responseUpload1.Headers.ContainsKey("Location") ? responseUpload1.Headers["Location"] : null;
			}

			// upload file
			HttpUploadRequest requestUpload2 = new HttpUploadRequest(HttpMethod.PUT, location + "?ts=", progress);
			((SugarSyncStorageAuthenticator)Authenticator).AddAuthorization(requestUpload2);
			requestUpload2.Content = new FileContent(fileToUploadPath);
			// The PUT streams the local file and reports progress through the upload request.
			Execute(requestUpload2, cancellationToken);
		}

		/// <summary>
		/// Downloads an existing file to the device.
		/// </summary>
		/// <param name="info">the StorageEntryInfo of the file to download.</param>
		/// <param name="targetPath">path to download file to.</param>
		/// <param name="progress">progress to be updated.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void Download(IStorageEntryInfo info, string targetPath, IProgress<long> progress, CancellationToken cancellationToken)
		{
			// check for file
			if (!info.Id.Contains("/file"))
				throw new NotAFileException();

			// get file
			SugarSyncFile file = GetFile(info.Id, cancellationToken);

			// download file
			HttpDownloadRequest request = new HttpDownloadRequest(file.FileData + GetTimestamp(), targetPath, progress, HttpMethod.GET);
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			// The file's data address is taken from its metadata rather than built from the ID.
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Checks whether a file exists.
		/// </summary>
		/// <param name="id">id of the file.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		/// <returns>true if file exists, else false.</returns>
		public override bool FileExists(string id, CancellationToken cancellationToken)
		{
			// check for file
			if (!id.Contains("/file"))
				return false;

			try
			{
				// Any response other than not-found counts as existing; other HTTP errors
				// propagate instead of returning false.
				HttpRequest request = new HttpRequest(HttpMethod.GET, id + GetTimestamp());
				((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
				Execute(request, cancellationToken);
				return true;
			}
			catch (ResourceNotFoundException)
			{
				// Only a not-found response maps to false.
				return false;
			}
		}

		/// <summary>
		/// Checks whether a folder exists.
		/// </summary>
		/// <param name="id">id of the folder.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		/// <returns>true if folder exists, else false.</returns>
		public override bool DirectoryExists(string id, CancellationToken cancellationToken)
		{
			// check for folder
			if (!id.Contains("/folder"))
				return false;

			try
			{
				// Same rule as FileExists: only not-found yields false.
				HttpRequest request = new HttpRequest(HttpMethod.GET, id + GetTimestamp());
				((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
				Execute(request, cancellationToken);
				return true;
			}
			catch (ResourceNotFoundException)
			{
				return false;
			}
		}

		/// <summary>
		/// Copy file to new parent.
		/// </summary>
		/// <param name="id">id of the file to copy.</param>
		/// <param name="targetParentId">id of parent</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void CopyFile(string id, string targetParentId, CancellationToken cancellationToken)
		{
			// get file
			SugarSyncFile file = GetFile(id, cancellationToken);

			// copy
			HttpRequest request = new HttpRequest(HttpMethod.POST, targetParentId);
			// The copy keeps the source's display name; the source ID is inserted without
			// escaping.
			string body = $"<copy><source>{id}</source><displayName>{SecurityElement.Escape(file.DisplayName)}</displayName></copy>";
			StringContent content = new StringContent(body);
			request.Content = content;
			request.AddHeader("Content-Type", "application/xml; charset=UTF-8");
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Copy folder to new parent.
		/// </summary>
		/// <param name="id">id of the folder to copy.</param>
		/// <param name="targetParentId">id of parent</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
		{
			// get folder
			SugarSyncFolder folder = GetFolder(id, cancellationToken);

			// create copy path
			string newFolderId = CreateDirectory(targetParentId, folder.DisplayName, cancellationToken);

			// get folder contents
			HttpRequest request = new HttpRequest(HttpMethod.GET, id + "?max=500000&" + GetTimestamp());
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			// Copying is recursive: the target folder is created first, then each subfolder and
			// file is copied into it, so one call issues many requests.
			HttpResponse response = Execute(request, cancellationToken);
			String xml = ((StringContent)response.Content).ContentString;
			CollectionContents contents = XmlSerialization.Deserialize<CollectionContents>(xml);

			// copy sub folders
			if (contents.Collections != null)
			{
				foreach (CollectionFolder f in contents.Collections)
				{
					// A failure part-way leaves the copies made so far in place.
					CopyDirectory(f.Reference, newFolderId, cancellationToken);
				}
			}

			// copy sub files
			if (contents.Files != null)
			{
				foreach (CollectionFile f in contents.Files)
				{
					CopyFile(f.Ref, newFolderId, cancellationToken);
				}
			}
		}

		/// <summary>
		/// Moves a file out of the directory.
		/// </summary>
		/// <param name="id">id of the file to move.</param>
		/// <param name="targetParentId">id of parent</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
		{
			// check for file
			if (!id.Contains("/file"))
				throw new NotAFileException();

			// check target for folder
			if (!targetParentId.Contains("/folder"))
				throw new NotAFolderException();

			// get file
			SugarSyncFile file = GetFile(id, cancellationToken);

			// update parent URL
			file.Parent = targetParentId;

			// serialize file
			HttpRequest request = new HttpRequest(HttpMethod.PUT, id);
			// Moving is done by rewriting the whole file metadata with the new parent and PUTting
			// it back to the file's own ID.
			StringContent content = new StringContent(XmlSerialization.Serialize(file));
			request.Content = content;
			request.AddHeader("Content-Type", "application/xml");
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);

			// update file
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Moves a folder out of the directory.
		/// </summary>
		/// <param name="id">id of the folder to move.</param>
		/// <param name="targetParentId">id of parent</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
		{
			// check for folders
			if (!id.Contains("/folder") || !targetParentId.Contains("/folder"))
				throw new NotAFolderException();

			// Only a direct self-move is rejected; moving into a descendant is not checked here.
			if (id == targetParentId)
				throw new CloudStorageException("Could not move folder, as source and target folders are the same.");

			// get folder
			SugarSyncFolder folder = GetFolder(id, cancellationToken);

			// update parent URL
			folder.Parent = targetParentId;

			// serialize folder
			HttpRequest request = new HttpRequest(HttpMethod.PUT, id);
			// As with files, the fetched folder metadata is sent back with only Parent changed.
			StringContent content = new StringContent(XmlSerialization.Serialize(folder));
			request.Content = content;
			request.AddHeader("Content-Type", "application/xml");
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Renames a file.
		/// </summary>
		/// <param name="id">id of file to rename.</param>
		/// <param name="name">the new file name.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void RenameFile(string id, string name, CancellationToken cancellationToken)
		{
			// check for file
			if (!id.Contains("/file"))
				throw new NotAFileException();

			// get file
			SugarSyncFile file = GetFile(id, cancellationToken);

			// update name
			file.DisplayName = name;

			// serialize file
			HttpRequest request = new HttpRequest(HttpMethod.PUT, id);
			// Renaming changes only DisplayName in the fetched metadata before it is written back.
			StringContent content = new StringContent(XmlSerialization.Serialize(file));
			request.Content = content;
			request.AddHeader("Content-Type", "application/xml");
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);

			// update file
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Renames a folder.
		/// </summary>
		/// <param name="id">id of folder to rename.</param>
		/// <param name="name">the new folder name.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void RenameDirectory(string id, string name, CancellationToken cancellationToken)
		{
			// check for folder
			if (!id.Contains("/folder"))
				throw new NotAFolderException();

			// get folder
			SugarSyncFolder folder = GetFolder(id, cancellationToken);

			// update name
			folder.DisplayName = name;

			// serialize folder
			HttpRequest request = new HttpRequest(HttpMethod.PUT, id);
			// Folder rename follows the same fetch, modify, write-back order.
			StringContent content = new StringContent(XmlSerialization.Serialize(folder));
			request.Content = content;
			request.AddHeader("Content-Type", "application/xml");
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);

			// update folder
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Deletes a file.
		/// </summary>
		/// <param name="id">id of the file to be deleted.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void DeleteFile(string id, CancellationToken cancellationToken)
		{
			// check for file
			if (!id.Contains("/file"))
				throw new NotAFileException();

			// delete file
			HttpRequest request = new HttpRequest(HttpMethod.DELETE, id);
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Deletes a folder.
		/// </summary>
		/// <param name="id">id of the folder to be deleted.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		public override void DeleteDirectory(string id, CancellationToken cancellationToken)
		{
			// check for folder
			if (!id.Contains("/folder"))
				throw new NotAFolderException();

			// delete folder
			HttpRequest request = new HttpRequest(HttpMethod.DELETE, id);
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			Execute(request, cancellationToken);
		}

		/// <summary>
		/// Creates a new cloud storage directory.
		/// </summary>
		/// <param name="parentId">the ID of the directory in which the directory shall be created.</param>
		/// <param name="name">the name the directory shall have.</param>
		/// <param name="cancellationToken">cancellation token.</param>
		/// <returns>id of folder, else null.</returns>
		public override string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
		{
			// check for folder
			if (!parentId.Contains("/folder"))
				throw new NotAFolderException();

			// create folder
			string body = $@"<folder><displayName>{SecurityElement.Escape(name)}</displayName></folder>";
			StringContent content = new StringContent(body);

			HttpRequest request = new HttpRequest(HttpMethod.POST, parentId)
			{
				Content = content
			};

			request.AddHeader("Content-Type", "application/xml; charset=UTF-8");
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);

			// get response
			HttpResponse response = Execute(request, cancellationToken);
			// The new folder's ID is the Location header of the response, or null when that header
			// is absent.
			string location = response.Headers.ContainsKey("Location") ? response.Headers["Location"] : null;

			// return folder ID
			return location;
		}

		/// <summary>
		/// Gets the children for the given parentId.
		/// </summary>
		/// <param name="parentId">id of parent</param>
		/// <param name="cancellationToken">cancellation token.</param>
		/// <returns>list of children.</returns>
		public override List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
		{
			// get folder contents
			HttpRequest request = new HttpRequest(HttpMethod.GET, parentId + "?max=500000&" + GetTimestamp());
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			// Up to 500000 entries are requested in a single call; no further pages are fetched.
			HttpResponse response = Execute(request, cancellationToken);
			String xml = ((StringContent)response.Content).ContentString;
			CollectionContents contents = XmlSerialization.Deserialize<CollectionContents>(xml);

			// map contents
			List<StorageEntryInfo> ret = new List<StorageEntryInfo>();
			// Unlike Upload and CopyDirectory, this loop assumes Collections and Files are both
			// present in the response.
			foreach (CollectionFolder f in contents.Collections)
			{
				// Folders carry no size or timestamps, so size is zero and all dates are
				// DateTime.MinValue.
				ret.Add(new StorageEntryInfo(parentId, f.Reference, f.DisplayName, 0, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, true, FileAttributes.Directory));
			}
			foreach (CollectionFile f in contents.Files)
			{
				// For files only the last-modified time is filled; creation and access times stay
				// DateTime.MinValue.
				ret.Add(new StorageEntryInfo(parentId, f.Ref, f.DisplayName, f.Size, DateTime.MinValue, DateTime.MinValue, f.LastModified, false, FileAttributes.None));
			}
			return ret;
		}

		/// <summary>
		/// Gets quota info about the cloud storage.
		/// </summary>
		/// <returns>account info.</returns>
		public override StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
		{
			// get account info
			HttpRequest request = new HttpRequest(HttpMethod.GET, "https://api.sugarsync.com/user/?op=quota&" + GetTimestamp());
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			HttpResponse response = Execute(request, cancellationToken);
			string xml = ((StringContent)response.Content).ContentString;

			using (var stream = System.Xml.XmlReader.Create(new System.IO.StringReader(xml)))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(User));
				// The quota response deserializes into User, whose limit and usage become the
				// total and used quota.
				User user = (User) serializer.Deserialize(stream);

				return new StorageAccountInfo
				{
					DisplayName = user.UserName,
					QuotaTotal = user.Quota.Limit,
					QuotaUsed = user.Quota.Usage
				};
			}
		}
		#endregion

		#region Private
		private SugarSyncFile GetFile(string fileId, CancellationToken cancellationToken)
		{
			// check for file
			if (!fileId.Contains("/file"))
				throw new NotAFileException();

			// get file
			HttpRequest request = new HttpRequest(HttpMethod.GET, fileId + GetTimestamp());
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			HttpResponse response = Execute(request, cancellationToken);
			string xml = ((StringContent)response.Content).ContentString;

			using (var stream = System.Xml.XmlReader.Create(new System.IO.StringReader(xml)))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SugarSyncFile));
				return (SugarSyncFile)serializer.Deserialize(stream);
			}
		}

		private SugarSyncFolder GetFolder(string folderId, CancellationToken cancellationToken)
		{
			// check for folder
			if (!folderId.Contains("/folder"))
				throw new NotAFolderException();

			// get folder
			HttpRequest request = new HttpRequest(HttpMethod.GET, folderId + GetTimestamp());
			((SugarSyncStorageAuthenticator) Authenticator).AddAuthorization(request);
			HttpResponse response = Execute(request, cancellationToken);
			String xml = ((StringContent)response.Content).ContentString;
			
			using (var stream = System.Xml.XmlReader.Create(new System.IO.StringReader(xml)))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(SugarSyncFolder));
				return (SugarSyncFolder)serializer.Deserialize(stream);
			}
		}

		private string GetTimestamp()
		{
			// The timestamp comes from DateTime.UtcNow in culture-dependent form, so the query
			// string differs on each call.
			return "?ts=" + DateTime.UtcNow;
		}
		#endregion
	}
}
