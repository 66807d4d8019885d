namespace Rentevia.FileSystem
{
    /// <summary>
    /// Contract for a virtual encrypted drive: storage creation and mounting, mount points, caching
    /// settings, and change notification.
    /// </summary>
    public interface ICallbackFileSystem
    {
        bool Active { get; }
        bool FireAllOpenCloseEvents { get; set; }
        bool UseCaseSensitiveFileNames { get; set; }
        bool FileCacheEnabled { get; set; }
        bool MetadataCacheEnabled { get; set; }
        bool NonExistentFilesCacheEnabled { get; set; }
        bool SerializeEvents { get; set; }
        int StorageCharacteristics { get; set; }
        bool StoragePresent { get; }
        void AddMountingPoint(string mountingPoint, int flags, long authenticationId);
        void CreateStorage();
        /// <summary>
        /// The index refers to the driver's list of mounting points.
        /// </summary>
        void RemoveMountingPoint(int index, string mountingPoint, int flags, long authenticationId);
        /// <summary>
        /// The forceUnmount flag is passed per call, so a caller chooses each time whether open
        /// handles may block removal.
        /// </summary>
        void DeleteStorage(bool forceUnmount);
        void MountMedia(int timeout);
        void UnmountMedia(bool forceUnmount);
        bool NotifyDirectoryChange(string filename, int action, bool wait);
        string GetPath(string path);
    }
}
