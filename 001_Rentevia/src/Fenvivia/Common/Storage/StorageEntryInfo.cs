/*
 * Describes one storage entry with value equality, read-only from outside. The public constructor
 * sets all nine properties, while subclasses can use the protected constructor and setters. Equals
 * and GetHashCode compare the same nine fields. GetHashBase instead builds a shorter fingerprint
 * string from a subset of them.
 */
using System;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Storage
{
    public class StorageEntryInfo : IStorageEntryInfo
    {
        /// <summary>
        /// Lets a subclass start empty and fill the protected setters itself.
        /// </summary>
        protected StorageEntryInfo()
        {
        }

        public StorageEntryInfo(string parentId, string id, string fileName, long fileSize, DateTime created, DateTime lastAccessed, DateTime lastModified, bool isDirectory, FileAttributes attributes)
        {
            IsDirectory = isDirectory;
            Attributes = attributes;
            LastModified = lastModified;
            LastAccessed = lastAccessed;
            Created = created;
            FileSize = fileSize;
            Name = fileName;
            Id = id;
            ParentId = parentId;
        }

        public string Id { get; protected set; }

        public string ParentId { get; protected set; }

        public string Name { get; protected set; }

        public long FileSize { get; protected set; }

        public DateTime Created { get; protected set; }

        public DateTime LastAccessed { get; protected set; }

        public DateTime LastModified { get; protected set; }

        public bool IsDirectory { get; protected set; }

        public FileAttributes Attributes { get; protected set; }

        public override string ToString()
        {
            return $"{Id} - {Name}, isDir: {IsDirectory}";
        }

        /// <summary>
        /// Compares every field and expects a non-null argument, which the public Equals guarantees
        /// before calling it.
        /// </summary>
        protected bool Equals(StorageEntryInfo other)
        {
            return string.Equals(Id, other.Id)
                   && FileSize == other.FileSize
                   && string.Equals(Name, other.Name) 
                   && string.Equals(ParentId, other.ParentId) 
                   && Created.Equals(other.Created) 
                   && LastAccessed.Equals(other.LastAccessed) 
                   && LastModified.Equals(other.LastModified) 
                   && IsDirectory == other.IsDirectory 
                   && Attributes == other.Attributes;
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a subclass instance never equals a base
            // instance with the same fields, and equality stays symmetric.
            if (obj.GetType() != GetType()) return false;
            return Equals((StorageEntryInfo) obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets each multiply by 397 wrap on overflow instead of throwing in a
            // checked build, and null strings contribute 0.
            unchecked
            {
                var hashCode = Id?.GetHashCode() ?? 0;
                hashCode = (hashCode*397) ^ FileSize.GetHashCode();
                hashCode = (hashCode*397) ^ (Name?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ (ParentId?.GetHashCode() ?? 0);
                hashCode = (hashCode*397) ^ Created.GetHashCode();
                hashCode = (hashCode*397) ^ LastAccessed.GetHashCode();
                hashCode = (hashCode*397) ^ LastModified.GetHashCode();
                hashCode = (hashCode*397) ^ IsDirectory.GetHashCode();
                hashCode = (hashCode*397) ^ (int) Attributes;
                return hashCode;
            }
        }

        /// <summary>
        /// Uses only Id, Name, FileSize, LastModified, IsDirectory and ParentId, so changes to
        /// Created, LastAccessed or Attributes leave the result unchanged. The values are joined
        /// into one string, and its int hash is returned as decimal text. The DateTime in that
        /// string is formatted with the current culture.
        /// </summary>
        public string GetHashBase()
        {
            return (Id + Name + FileSize + LastModified + IsDirectory + ParentId).GetHashCode().ToString();
        }
    }
}
