/*
 * Turns directory listings and single paths from the shared IO helpers into StorageEntryInfo
 * values, using full paths as ids and the containing folder path as the parent id.
 */
using System.Collections.Generic;
using Fenvivia.Common.IO;

namespace Fenvivia.Common.Storage
{
    public class LocalStorageOperator
    {
        /// <summary>
        /// parentId is used directly as the folder path, and every listed entry becomes one
        /// StorageEntryInfo whose ParentId is that same string.
        /// </summary>
        public List<StorageEntryInfo> GetChildrenInfo(string parentId)
        {
            var children = new List<StorageEntryInfo>();
            foreach (var child in Directory.GetFileSystemEntryInfos(parentId, false))
            {
                children.Add(new StorageEntryInfo(parentId, child.FullPath, child.FileName, child.FileSize, child.Created, child.LastAccessed, child.LastModified, child.IsDirectory, child.Attributes));
            }

            return children;
        }


        public StorageEntryInfo GetStorageEntryInfoFromPath(string path)
        {
            var fsEntry = File.GetFileSystemEntryInfo(path);
            // A missing entry becomes FileNotFoundException carrying the path in Data under the
            // key File, so handlers can report which path failed.
            if (fsEntry == null)
            {
                throw new FileNotFoundException { Data = { ["File"] = path } };
            }

            return new StorageEntryInfo(Path.GetDirectoryName(path), path, fsEntry.FileName, fsEntry.FileSize, fsEntry.Created, fsEntry.LastAccessed, fsEntry.LastModified, fsEntry.IsDirectory, fsEntry.Attributes);
        }
    }
}
