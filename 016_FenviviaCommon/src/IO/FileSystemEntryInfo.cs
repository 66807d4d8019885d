using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// Details of one file or directory as the file system reports them. The Is* properties are
    /// read from Attributes.
    /// </summary>
    public class FileSystemEntryInfo
    {
        public string AlternateFileName { get; set; }

        public FileAttributes Attributes { get; set; }

        public DateTime Created { get; set; }

        public string FileName { get; set; }

        public long FileSize { get; set; }

        public string FullPath { get; set; }

        public DateTime LastAccessed { get; set; }

        public DateTime LastModified { get; set; }

        public ReparsePointTag ReparsePointTag { get; set; }

        /// <summary>
        /// The file name as the caches compare it with the last part of a path.
        /// </summary>
        public string NameUniform => FileName;

        public string Extension => System.IO.Path.GetExtension(FileName);

        public bool IsDirectory => (Attributes & FileAttributes.Directory) == FileAttributes.Directory;

        public bool IsHidden => (Attributes & FileAttributes.Hidden) == FileAttributes.Hidden;

        public bool IsReadOnly => (Attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly;

        public bool IsEncrypted => (Attributes & FileAttributes.Encrypted) == FileAttributes.Encrypted;

        public bool IsCompressed => (Attributes & FileAttributes.Compressed) == FileAttributes.Compressed;

        public bool IsReparsePoint => (Attributes & FileAttributes.ReparsePoint) == FileAttributes.ReparsePoint;

        public override string ToString()
        {
            return FullPath ?? FileName;
        }
    }
}
