/*
 * Holds one item's metadata within a MobileLocation: a fixed owning location, a parent id given at
 * construction, and settable names, sizes, timestamps and a directory flag. The string constants
 * are snake_case keys, one per stored value plus a location foreign key. UpdateMetaData takes the
 * parent storage id, storage id, name, size and three timestamps from an IStorageEntryInfo and
 * reports whether any of them changed.
 */
using System;
using Fenvivia.Common.Storage;

namespace Rentevia.Core.Location
{
    public class MobileLocationItem
    {
        public const string MOBILE_LOCATION_FK = "mobile_location_fk";
        public const string PARENT_ID_FIELD_NAME = "parent_id";
        public const string PARENT_STORAGE_ID_FIELD_NAME = "parent_storage_id";
        public const string STORAGE_ID_FIELD_NAME = "storage_id";
        public const string DISPLAY_NAME_FIELD_NAME = "display_name";
        public const string DISPLAY_FILE_SIZE_FIELD_NAME = "display_file_size";
        public const string FILE_NAME_FIELD_NAME = "file_name";
        public const string FILE_SIZE_FIELD_NAME = "file_size";
        public const string CREATED_FIELD_NAME = "created";
        public const string LAST_MODIFIED_FIELD_NAME = "last_modified";
        public const string LAST_ACCESSED_FIELD_NAME = "last_accessed";
        public const string ATTRIBUTES_FIELD_NAME = "attributes";
        public const string HEADER_STRING_FIELD_NAME = "header_string";
        public const string HEADER_HASH_FIELD_NAME = "header_hash";
        public const string FILE_SYSTEM_PATH_FIELD_NAME = "file_system_path";

        /// <summary>
        /// Id has no public setter; its only assignment in this class is in the private SetId.
        /// </summary>
        private string id;
        public string Id => id;

        private void SetId(string iD) {
			id = iD;		
		}

        private readonly MobileLocation mobileLocation;
        public MobileLocation MobileLocation => mobileLocation;

        private string parentStorageId;
        public string ParentStorageId
        {
            get { return parentStorageId; }
            set { parentStorageId = value; }
        }

        private string parentId;
        public string ParentId
        {
            get { return parentId; }
            set { parentId = value; }
        }

        private string storageId;
        public string StorageId
        {
            get { return storageId; }
            set { storageId = value; }
        }


        private string displayName;
        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        private long displayFileSize;
        public long DisplayFileSize
        {
            get { return displayFileSize; }
            set { displayFileSize = value; }
        }
        
        private string fileName;
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        private long fileSize;
        public long FileSize
        {
            get { return fileSize; }
            set { fileSize = value; }
        }

        private DateTime created;
        public DateTime Created
        {
            get { return created; }
            set { created = value; }
        }

        private DateTime lastModified;
        public DateTime LastModified
        {
            get { return lastModified; }
            set { lastModified = value; }
        }

        private DateTime lastAccessed;
        public DateTime LastAccessed
        {
            get { return lastAccessed; }
            set { lastAccessed = value; }
        }

        private bool directory;
        public bool Directory
        {
            get { return directory; }
            set { directory = value; }
        }

        /// <summary>
        /// Only the owning location and ParentId are set here. Other values keep their defaults:
        /// null strings, zero sizes, DateTime.MinValue timestamps and Directory false.
        /// </summary>
        public MobileLocationItem(MobileLocation mobileLocation, string parentId)
        {
            this.mobileLocation = mobileLocation;
            this.ParentId = parentId;
        }
        
        /// <summary>
        /// Copies seven values from the entry, overwriting each one that differs, and returns true
        /// if at least one was written. DisplayName, DisplayFileSize, Directory and ParentId are
        /// never touched. Right after construction the three string values are null, so the first
        /// call returns true.
        /// </summary>
        public bool UpdateMetaData(IStorageEntryInfo storageEntryInfo)
        {
            var modified = false;

            // The null test guards the Equals call. Because a null current value always takes the
            // branch, null on both sides still counts as a change.
            if(ParentStorageId == null || !ParentStorageId.Equals(storageEntryInfo.ParentId))
            {
                ParentStorageId = storageEntryInfo.ParentId;
                modified = true;
            }

            if (StorageId == null || !StorageId.Equals(storageEntryInfo.Id))
            {
                StorageId = storageEntryInfo.Id;
                modified = true;
            }

            // Names compare with string Equals, which is ordinal and case-sensitive, so a rename
            // that only changes letter case counts as a change.
            if (FileName == null || !FileName.Equals(storageEntryInfo.Name))
            {
                FileName = storageEntryInfo.Name;
                modified = true;
            }

            // Sizes compare as longs. For example, 1024 stored and 2048 reported sets FileSize to
            // 2048 and marks the item modified.
            if (FileSize != storageEntryInfo.FileSize)
            {
                FileSize = storageEntryInfo.FileSize;
                modified = true;
            }

            // DateTime.Equals compares ticks only, so values that differ just in Kind count as
            // equal and are not copied.
            if (!Created.Equals(storageEntryInfo.Created))
            {
                Created = storageEntryInfo.Created;
                modified = true;
            }

            if (!LastModified.Equals(storageEntryInfo.LastModified))
            {
                LastModified = storageEntryInfo.LastModified;
                modified = true;
            }

            if (!LastAccessed.Equals(storageEntryInfo.LastAccessed))
            {
                LastAccessed = storageEntryInfo.LastAccessed;
                modified = true;
            }

            return modified;
        }
    }
}
