/*
 * Immutable description of one uploaded file: its AES key, plaintext size, download link, plain
 * and encoded names, storage id, and whether the name is encrypted. GetDictionaryRepresentation
 * turns it into the map that ShareableData serializes.
 */
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Logging;
using System;
using System.Collections.Generic;

namespace Rentevia.Core.Shareable
{
	public class FileInfo
	{
		private readonly IAesKey fileKey;
		private readonly long plaintextSize;
		private readonly string downloadLink;
		private readonly string plaintextName;
		private readonly string encodedName;
		private readonly string uploadedFileId; // hash in case of DB, id in case of Dropbox and GDrive
		private readonly bool hasFilenameEncryption;

		public FileInfo(string plaintextName, string encodedName, bool hasFilenameEncryption, string uploadedFileId, string downloadLink, IAesKey fileKey, long plaintextSize)
		{
			this.plaintextName = plaintextName;
			this.encodedName = encodedName;
			this.hasFilenameEncryption = hasFilenameEncryption;
			this.uploadedFileId = uploadedFileId;
			this.downloadLink = downloadLink;
			this.fileKey = fileKey;
			this.plaintextSize = plaintextSize;
		}

		/// <summary>
		/// Carries the Sensitive attribute, yet GetDictionaryRepresentation writes its raw bytes
		/// out as Base64.
		/// </summary>
		[Sensitive]
		public IAesKey FileKey
		{
			get { return fileKey; }
		}

		public long PlaintextSize
		{
			get { return plaintextSize; }
		}

		public string DownloadLink
		{
			get
			{
				return downloadLink;
			}
		}

		public string PlaintextName
		{
			get
			{
				return plaintextName;
			}
		}

		public string EncodedName
		{
			get
			{
				return encodedName;
			}
		}

		public string UploadedFileId
		{
			get
			{
				return uploadedFileId;
			}
		}

		public bool HasFilenameEncryption
		{
			get
			{
				return hasFilenameEncryption;
			}
		}

		/// <summary>
		/// The keys become the JSON field names. The constructor does not check fileKey, so a null
		/// key fails here when Bytes is read. The size stays a long and the flag stays a bool.
		/// </summary>
		public Dictionary<string, object> GetDictionaryRepresentation()
		{
			return new Dictionary<string, object>
			{
				{ "fileKey", Convert.ToBase64String(FileKey.Bytes) },
				{ "downloadLink", DownloadLink },
				{ "uploadedFileId", UploadedFileId },
				{ "plaintextSize", PlaintextSize },
				{ "plaintextName", PlaintextName },
				{ "encodedName", EncodedName },
				{ "hasFilenameEncryption", HasFilenameEncryption }
			};
		}
	}
}
