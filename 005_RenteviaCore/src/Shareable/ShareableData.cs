/*
 * Describes a set of uploaded files and the storage account that holds them, and packs this into
 * one Base64 string. Each FileInfo holds one file's plain and encoded names, upload id, download
 * link, AES key and size. ShareableData groups these with the storage account id, the owner id and
 * the storage type. ConvertToBase64 builds nested dictionaries from these values, serializes them
 * to JSON through JsonParser, and Base64-encodes the bytes. All fields are readonly and set only
 * by the constructors, but the file list is held by reference.
 */
namespace Rentevia.Core.Shareable
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;

    using Newtonsoft.Json;

    using Fenvivia.Common.Cryptography;
    using Fenvivia.Common.Helpers;
    using Fenvivia.Common.Logging;
    using Fenvivia.Common.Serialization;
    using Fenvivia.Common.Storage.Declaration;

    public class FileInfo
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly IAesKey fileKey;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly long plaintextSize;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string downloadLink;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string plaintextName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string encodedName;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string uploadedFileId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly bool hasFilenameEncryption;

        /// <summary>
        /// Every argument is stored without checks. A null fileKey only fails later, with a
        /// NullReferenceException, when GetDictionaryRepresentation reads FileKey.Bytes.
        /// </summary>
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
        /// The key's raw bytes leave this object only through GetDictionaryRepresentation,
        /// Base64-encoded under "key".
        /// </summary>
        [Sensitive]
        public IAesKey FileKey
        {
            get
            {
                return this.fileKey;
            }
        }

        public long PlaintextSize
        {
            get
            {
                return this.plaintextSize;
            }
        }

        public string DownloadLink
        {
            get
            {
                return this.downloadLink;
            }
        }

        public string PlaintextName
        {
            get
            {
                return this.plaintextName;
            }
        }

        public string EncodedName
        {
            get
            {
                return this.encodedName;
            }
        }

        public string UploadedFileId
        {
            get
            {
                return this.uploadedFileId;
            }
        }

        public bool HasFilenameEncryption
        {
            get
            {
                return this.hasFilenameEncryption;
            }
        }

        /// <summary>
        /// Maps each property to the key name used in the shared JSON. Only the AES key is
        /// converted, to a Base64 string. The size stays a long and the flag stays a bool rather
        /// than becoming strings, and names and link are passed through even when null.
        /// </summary>
        public Dictionary<string, object> GetDictionaryRepresentation()
        {
            return new Dictionary<string, object>()
            {
                { "key", Convert.ToBase64String(this.FileKey.Bytes) },
                { "link", this.DownloadLink },
                { "uploadedFileId", this.UploadedFileId },
                { "fileSize", this.PlaintextSize },
                { "filename", this.PlaintextName },
                { "filenameEncrypted", this.EncodedName },
                { "hasFilenameEncryption", this.HasFilenameEncryption },
            };
        }
    }

    public class ShareableData
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly List<FileInfo> fileInfos;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string storageAccountId;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly AuthenticatorType storageType;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly string ownerId;

        /// <summary>
        /// The list is stored as given, so later changes the caller makes to it appear in FileInfos
        /// and in the encoded output.
        /// </summary>
        public ShareableData(List<FileInfo> fileInfos, string storageAccountId, AuthenticatorType storageType, string ownerId)
        {
            this.fileInfos = fileInfos;
            this.storageAccountId = storageAccountId;
            this.storageType = storageType;
            this.ownerId = ownerId;
        }

        public List<FileInfo> FileInfos
        {
            get
            {
                return this.fileInfos;
            }
        }

        public string StorageAccountId
        {
            get
            {
                return this.storageAccountId;
            }
        }

        public AuthenticatorType StorageType
        {
            get
            {
                return this.storageType;
            }
        }

        public string OwnerId
        {
            get
            {
                return this.ownerId;
            }
        }

        /// <summary>
        /// Maps the storage type to the short name written under "storageType". Both Google Drive
        /// types map to "gdrive" and both OneDrive types map to "onedrive". Any other value throws
        /// NotSupportedException, so ConvertToBase64 fails for those types.
        /// </summary>
        private static string GetStringFromType(AuthenticatorType type)
        {
            switch (type)
            {
                case AuthenticatorType.Dropbox:
                    return "dropbox";
                case AuthenticatorType.AmazonS3:
                    return "amazons3";
                case AuthenticatorType.GoogleDrive:
                case AuthenticatorType.GoogleDriveApp:
                    return "gdrive";
                case AuthenticatorType.OneDrive:
                case AuthenticatorType.OneDriveCompanyAccount:
                    return "onedrive";
                default:
                    throw new NotSupportedException();
            }
        }

        public string ConvertToBase64()
        {
            // The storage-type mapping runs while this dictionary is built, so an unsupported type
            // throws before any serialization. The files entry is a list of per-file dictionaries,
            // so the JSON holds an array of objects under "files".
            var dictionary = new Dictionary<string, object>()
            {
                { "files", this.FileInfos.Select(x => x.GetDictionaryRepresentation()).ToList() },
                { "storageId", this.StorageAccountId },
                { "ownerId", this.OwnerId },
                { "storageType", ShareableData.GetStringFromType(this.StorageType) }
            };

            // The JSON text is produced as a string here and turned into bytes only in the next
            // step.
            var json = JsonParser.Instance.WriteAsString(dictionary);

            // GetBytes comes from the imported helpers, and its text encoding determines the bytes
            // being encoded. A decoder must reverse Base64 and then use that same encoding before
            // parsing the JSON.
            return Convert.ToBase64String(json.GetBytes());
        }
    }
}
