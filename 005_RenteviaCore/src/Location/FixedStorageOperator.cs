/*
 * Wraps a storage operator and passes every method call, property read and property write straight
 * to it, adding no logic, caching or error handling of its own. The inner operator is given once
 * at construction and kept for the wrapper's lifetime, so results, exceptions and cancellation all
 * behave exactly as the inner operator's do. Writes to Authenticator or RootId change that shared
 * inner instance, so any other code holding the same operator sees them too.
 */
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using System;
using System.Collections.Generic;
using System.Threading;

namespace Rentevia.Core.Location
{
	[Obsolete("Will be removed once all StorageOperators have the new interface")]
	public class FixedStorageOperator
	{
		/// <summary>
		/// Set only in the constructor and never replaced, so each wrapper is tied to one operator
		/// for its whole life.
		/// </summary>
		private readonly IStorageOperator _plainOperator;

		/// <summary>
		/// No check is made here; a null operator fails only at the first member used, when that
		/// member calls through it.
		/// </summary>
		public FixedStorageOperator(IStorageOperator plainOperator)
		{
			this._plainOperator = plainOperator;
		}

		public StorageEntryInfo GetStorageEntryInfoFromPath(string path, CancellationToken cancellationToken)
		{
			StorageEntryInfo info = this._plainOperator.GetStorageEntryInfoFromPath(path, cancellationToken);
			return info;
		}

		public string GetPublicLink(string id, CancellationToken cancellationToken)
		{
			string link = this._plainOperator.GetPublicLink(id, cancellationToken);
			return link;
		}

		public IStorageAuthenticator Authenticator
		{
			get
			{
				IStorageAuthenticator authenticator = this._plainOperator.Authenticator;
				return authenticator;
			}
			// Writes straight to the inner operator, so a new authenticator applies to all later
			// calls made through either object.
			set { this._plainOperator.Authenticator = value; }
		}

		public string RootId
		{
			get
			{
				string rootId = this._plainOperator.RootId;
				return rootId;
			}
			// Writes through in the same way as Authenticator, so a new root id affects the inner
			// operator for every other holder of it.
			set { this._plainOperator.RootId = value; }
		}

		/// <summary>
		/// Read-only here: the wrapper exposes no setter, even if the inner operator has one.
		/// </summary>
		public string RootName
		{
			get
			{
				string rootName = this._plainOperator.RootName;
				return rootName;
			}
		}

		public bool IsOperationAllowed(StorageOperations operation)
		{
			bool allow = this._plainOperator.IsOperationAllowed(operation);
			return allow;
		}

		/// <summary>
		/// All four arguments reach the inner operator unchanged; how existingId and parentId are
		/// weighed against each other is decided there.
		/// </summary>
		public void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
		{
			this._plainOperator.Upload(existingId, parentId, fileToUploadPath, progress, cancellationToken);
		}

		public void Download(IStorageEntryInfo file, string targetPath, IProgress<long> progress, CancellationToken cancellationToken)
		{
			this._plainOperator.Download(file, targetPath, progress, cancellationToken);
		}

		public bool FileExists(string id, CancellationToken cancellationToken)
		{
			bool exists = this._plainOperator.FileExists(id, cancellationToken);
			return exists;
		}

		public bool DirectoryExists(string id, CancellationToken cancellationToken)
		{
			bool exists = this._plainOperator.DirectoryExists(id, cancellationToken);
			return exists;
		}

		public void CopyFile(string id, string targetParentId, CancellationToken cancellationToken)
		{
			this._plainOperator.CopyFile(id, targetParentId, cancellationToken);
		}

		/// <summary>
		/// Same as the overload above, with desiredName passed along for the inner operator to use.
		/// </summary>
		public void CopyFile(string id, string targetParentId, string desiredName, CancellationToken cancellationToken)
		{
			this._plainOperator.CopyFile(id, targetParentId, desiredName, cancellationToken);
		}

		public void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
		{
			this._plainOperator.CopyDirectory(id, targetParentId, cancellationToken);
		}
		
		public void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
		{
			this._plainOperator.MoveFile(id, targetParentId, cancellationToken);
		}

		public void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
		{
			this._plainOperator.MoveDirectory(id, targetParentId, cancellationToken);
		}

		public void RenameFile(string id, string name, CancellationToken cancellationToken)
		{
			this._plainOperator.RenameFile(id, name, cancellationToken);
		}

		public void RenameDirectory(string id, string name, CancellationToken cancellationToken)
		{
			this._plainOperator.RenameDirectory(id, name, cancellationToken);
		}

		public void DeleteFile(string id, CancellationToken cancellationToken)
		{
			this._plainOperator.DeleteFile(id, cancellationToken);
		}

		public void DeleteDirectory(string id, CancellationToken cancellationToken)
		{
			this._plainOperator.DeleteDirectory(id, cancellationToken);
		}

		/// <summary>
		/// Returns whatever id the inner operator gives for the new directory.
		/// </summary>
		public string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
		{
			string folderId = this._plainOperator.CreateDirectory(parentId, name, cancellationToken);
			return folderId;
		}

		public StorageEntryInfo GetMetadata(string id, CancellationToken cancellationToken)
		{
			StorageEntryInfo info = this._plainOperator.GetMetadata(id, cancellationToken);
			return info;
		}

		/// <summary>
		/// Returns the inner operator's list object itself, not a copy, so any change the caller
		/// makes lands on that same list.
		/// </summary>
		public List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
		{
			List<StorageEntryInfo> childrenInfo = this._plainOperator.GetChildrenInfo(parentId, cancellationToken);
			return childrenInfo;
		}

		public StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
		{
			StorageAccountInfo accountInfo = this._plainOperator.GetAccountInfo(cancellationToken);
			return accountInfo;
		}
	}
}
