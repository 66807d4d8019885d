using System.Collections.Generic;
using System.IO;
using Rentevia.Common.IO;
using Rentevia.Core.IUserManagment;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Contract for a virtual encrypted drive: storage creation and mounting, mount points, caching
    /// and threading settings, key holders, and change notification.
    /// </summary>
    public interface ICallbackFileSystem
    {
        bool Active { get; }
        bool CallAllOpenCloseCallbacks { get; set; }
        bool CaseSensitiveFileNames { get; set; }
        bool FileCacheEnabled { get; set; }
        bool MetaDataCacheEnabled { get; set; }
        bool NonexistentFilesCacheEnabled { get; set; }
        bool SerializeCallbacks { get; set; }
        int StorageCharacteristics { get; set; }
        bool StoragePresent { get; }
        uint ThreadPoolSize { get; set; }
        int GetMountingPointCount();
        void AddMountingPoint(string mountingPoint, uint flags, object authenticationId);
        void CreateStorage();
        /// <summary>
        /// The index refers to the list whose size GetMountingPointCount reports.
        /// </summary>
        void DeleteMountingPoint(int index);
        /// <summary>
        /// The forceUnmount flag is passed per call, so a caller chooses each time whether open
        /// handles may block removal.
        /// </summary>
        void DeleteStorage(bool forceUnmount);
        void MountMedia(int timeout);
        void UnmountMedia(bool forceUnmount);
        bool NotifyDirectoryChange(string filename, WatcherChangeTypes changeType, bool wait);
        void SetKeyHolders(List<IKeyHolder> keyHolders);
        void InvalidateCache(string path);
        string GetPath(string path);
        event FileSystemNotificationHandler FileSystemNotificationOccurred;
    }
}
