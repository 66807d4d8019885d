using System;
using System.IO;
using System.Threading;
using Alphaleonis.Win32.Filesystem;
using Fenvivia.Common.Storage.Declaration;
using Fenvivia.Common.Storage.Enumerations;
using Fenvivia.Common.Storage.Helper;
using Directory = Alphaleonis.Win32.Filesystem.Directory;
using File = Alphaleonis.Win32.Filesystem.File;
using Path = System.IO.Path;

namespace Fenvivia.Common.Storage
{
    internal class LocalStorage : IStorageOperator
    {
        #region Misc
        public void Upload(string existingId, string parentId, string fileToUploadPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
        }

        public void Download(IStorageEntryInfo info, string targetPath, IProgress<long> progress, CancellationToken cancellationToken)
        {
        }

        public bool IsOperationAllowed(StorageOperations operation)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Opens with read/write access and shares read/write with other openers; the file must
        /// already exist or be creatable per the given mode.
        /// </summary>
        public Stream Open(string id, FileMode mode)
        {
            return Open(id, mode, FileAccess.ReadWrite, FileShare.ReadWrite, FileOptions.None);
        }

        public Stream Open(string id, FileMode mode, FileAccess access, FileShare share, FileOptions options)
        {
            return File.Open(id, mode, access, share, options);
        }

        /// <summary>
        /// The file must already exist (FileMode.Open); the returned stream wraps the file stream,
        /// reports to progress and observes the token.
        /// </summary>
        public IO.CountingOutputStream Open(string id, IProgress<long> progress, CancellationToken cancellationToken)
        {
            var fs = Open(id, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, FileOptions.None);
            return new IO.CountingOutputStream(fs, progress, cancellationToken);
        }

        public string ReadAllText(string id)
        {
            return File.ReadAllText(id);
        }

        public void WriteAllText(string id, string contents)
        {
            File.WriteAllText(id, contents);
        }

        /// <summary>
        /// The cancellation token is not consulted; the check runs to completion.
        /// </summary>
        public bool FileExists(string id, CancellationToken cancellation)
        {
            return File.Exists(id);
        }

        public bool DirectoryExists(string id, CancellationToken cancellationToken)
        {
            return Directory.Exists(id);
        }
        #endregion
        #region Copy
        /// <summary>
        /// The target name keeps the source's file name; Copy throws if a file of that name already
        /// exists in the target folder.
        /// </summary>
        public void CopyFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            // Joins with a forward slash rather than Path.Combine, so a targetParentId ending in a
            // separator yields a doubled separator.
            File.Copy(id, targetParentId + "/" + Path.GetFileName(id));
        }

        public void CopyFile(string id, string targetParentId, string desiredNewName, CancellationToken cancellationToken)
        {
            throw new System.NotImplementedException();
        }

        public void CopyDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
        }
        #endregion
        #region Move
        /// <summary>
        /// The file keeps its name and only changes folder, e.g. C:\a\x.txt moved to C:\b becomes
        /// C:\b\x.txt.
        /// </summary>
        public void MoveFile(string id, string targetParentId, CancellationToken cancellationToken)
        {
            File.Move(id, Path.Combine(targetParentId, Path.GetFileName(id)));
        }

        public void MoveDirectory(string id, string targetParentId, CancellationToken cancellationToken)
        {
            Directory.Move(id, Path.Combine(targetParentId, Path.GetFileName(id)));
        }
        #endregion
        #region Rename
        /// <summary>
        /// Renaming is a move inside the same parent folder, so name must be a bare name, not a
        /// path.
        /// </summary>
        public void RenameFile(string id, string name, CancellationToken cancellationToken)
        {
            File.Move(id, Path.Combine(System.IO.Directory.GetParent(id).FullName, name));
        }

        public void RenameDirectory(string id, string name, CancellationToken cancellationToken)
        {
            Directory.Move(id, Path.Combine(System.IO.Directory.GetParent(id).FullName, name));
        }
        #endregion
        #region Delete
        public void DeleteFile(string id, CancellationToken cancellationToken)
        {
            File.Delete(id);
        }

        /// <summary>
        /// Non-recursive: a directory that still has entries makes the delete throw.
        /// </summary>
        public void DeleteDirectory(string id, CancellationToken cancellationToken)
        {
            Directory.Delete(id);
        }
        #endregion
        #region Attribute
        public void SetAttributes(string id, FileAttributes newAttributes)
        {
            File.SetAttributes(id, newAttributes);
        }

        public FileAttributes GetAttributes(string id)
        {
            return File.GetAttributes(id);
        }
        #endregion
        #region Create
        /// <summary>
        /// Returns the combined path whether or not the directory already existed, since
        /// CreateDirectory does not fail on an existing one.
        /// </summary>
        public string CreateDirectory(string parentId, string name, CancellationToken cancellationToken)
        {
            Directory.CreateDirectory(Path.Combine(parentId, name));
            return Path.Combine(parentId, name);
        }

        /// <summary>
        /// The caller owns the returned stream and must dispose it; an existing file of that name
        /// is truncated.
        /// </summary>
        public Stream CreateFile(string parentId, string name, CancellationToken cancellationToken)
        {
            return File.Create(Path.Combine(parentId, name));
        }
        #endregion
        #region Get
        /// <summary>
        /// Lists files and folders one level deep; each entry costs one more attribute lookup on
        /// disk.
        /// </summary>
        public System.Collections.Generic.List<StorageEntryInfo> GetChildrenInfo(string parentId, CancellationToken cancellationToken)
        {
            System.Collections.Generic.List<StorageEntryInfo> children = new System.Collections.Generic.List<StorageEntryInfo>();
            var fileSystemEntries = Directory.GetFullFileSystemEntries(parentId);
            foreach (var fileSystemEntryInfo in fileSystemEntries)
            {
                children.Add(new StorageEntryInfo(parentId, fileSystemEntryInfo.FullPath, fileSystemEntryInfo.FileName, fileSystemEntryInfo.FileSize, fileSystemEntryInfo.Created, fileSystemEntryInfo.LastAccessed, fileSystemEntryInfo.LastModified, fileSystemEntryInfo.IsDirectory, GetAttributes(fileSystemEntryInfo.FullPath)));
            }
            return children;


        }

        /// <summary>
        /// Ids are local paths, so an entry is looked up by its path.
        /// </summary>
        public StorageEntryInfo GetMetadata(string id, CancellationToken cancellationToken)
        {
            var fileSystemEntryInfo = File.GetFileSystemEntryInfo(id);
            return new StorageEntryInfo(Path.GetDirectoryName(id), id, fileSystemEntryInfo.FileName, fileSystemEntryInfo.FileSize, fileSystemEntryInfo.Created, fileSystemEntryInfo.LastAccessed, fileSystemEntryInfo.LastModified, fileSystemEntryInfo.IsDirectory, GetAttributes(id));
        }

        public StorageEntryInfo GetStorageEntryInfoFromPath(string path, CancellationToken cancellationToken)
        {
            return GetMetadata(path, cancellationToken);
        }

        public string GetPublicLink(string id, CancellationToken cancellationToken)
        {
            throw new System.NotImplementedException();
        }

        public StorageAccountInfo GetAccountInfo(CancellationToken cancellationToken)
        {
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// The special folder serves as its own parent id in the returned entry.
        /// </summary>
        public StorageEntryInfo GetSpecialFolder(System.Environment.SpecialFolder folder)
        {
            var folderPath = System.Environment.GetFolderPath(folder);
            var fileSystemEntryInfo = File.GetFileSystemEntryInfo(folderPath);

            return new StorageEntryInfo(folderPath, folderPath, fileSystemEntryInfo.FileName, fileSystemEntryInfo.FileSize, fileSystemEntryInfo.Created, fileSystemEntryInfo.LastAccessed, fileSystemEntryInfo.LastModified, fileSystemEntryInfo.IsDirectory, GetAttributes(folderPath));
        }
        #endregion
        /// <summary>
        /// isDirectory is ignored; the path is always opened as a file.
        /// </summary>
        public Stream Open(string id, bool isDirectory, FileMode mode)
        {
            return File.Open(id, mode);
        }

        /// <summary>
        /// An empty root id means paths are used as full local paths with no shared root.
        /// </summary>
        public string RootId
        {
            get
            {
                return string.Empty;
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }

        public string RootName
        {
            get
            {
                return string.Empty;
            }
        }

        public IStorageAuthenticator Authenticator
        {
            get
            {
                throw new System.NotImplementedException();
            }
            set
            {
                throw new System.NotImplementedException();
            }
        }
    }

}
