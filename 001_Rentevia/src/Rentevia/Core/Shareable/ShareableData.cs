/*
 * Bundles a list of FileInfo with the storage account id, storage type and owner. ConvertToBase64
 * encodes them as Base64 over a JSON object. Each file becomes a nested dictionary, and the
 * storage type becomes a fixed parameter string.
 */
using Fenvivia.Common.Helpers;
using Fenvivia.Common.Serialization;
using Fenvivia.Common.Storage.Declaration;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Rentevia.Core.Shareable
{
	public class ShareableData
	{
		private readonly List<FileInfo> fileInfos;
		private readonly string storageAccountId;
		private readonly AuthenticatorType storageType;
		private readonly string ownerId;

		/// <summary>
		/// Keeps the caller's list by reference, so later changes to that list show up in FileInfos
		/// and in the encoded output.
		/// </summary>
		public ShareableData(List<FileInfo> fileInfos, string storageAccountId, AuthenticatorType storageType, string ownerId)
		{
			this.fileInfos = fileInfos;
			this.storageAccountId = storageAccountId;
			this.storageType = storageType;
			this.ownerId = ownerId;
		}

		public List<FileInfo> FileInfos => fileInfos;

		public string StorageAccountId => storageAccountId;

		public AuthenticatorType StorageType => storageType;

		public string OwnerId => ownerId;

		/// <summary>
		/// The JSON keys are fileInfos, storageAccountId, owner and drive. Note that OwnerId goes
		/// under owner. An unsupported storage type throws before any JSON is written.
		/// </summary>
		public string ConvertToBase64()
		{
			var serialized = new Dictionary<string, object>
			{
				{ "fileInfos", FileInfos.Select(f => f.GetDictionaryRepresentation()).ToList() },
				{ "storageAccountId", StorageAccountId },
				{ "owner", OwnerId },
				{ "drive", getStorageString(StorageType) }
			};
			return Convert.ToBase64String(JsonParser.Instance.WriteAsString(serialized, JsonParser.Options.None).GetBytes());
		}

		private static string getStorageString(AuthenticatorType authenticatorType)
		{
			switch (authenticatorType)
			{
				case AuthenticatorType.Dropbox: return AuthenticatorConstants.AuthParam_Dropbox;
				case AuthenticatorType.GoogleDrive: return AuthenticatorConstants.AuthParam_GoogleDrive;
				// Business Dropbox and Google Workspace share one domain parameter. Any other type
				// throws NotSupportedException.
				case AuthenticatorType.DBoxBusiness:
				case AuthenticatorType.GoogleWorkspace: return AuthenticatorConstants.AuthParam_DropboxAndGoogleDriveDomain;
				default: throw new NotSupportedException();
			}
		}

	}
}
