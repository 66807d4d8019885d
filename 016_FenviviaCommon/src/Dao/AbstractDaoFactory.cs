using Fenvivia.Common.Storage.FileCache;

namespace Fenvivia.Common.Dao
{
    /// <summary>
    /// Gives the platform's data access objects.
    /// </summary>
    public abstract class AbstractDaoFactory
    {
        public abstract IMobileLocationDao MobileLocationDao { get; }

        public abstract IFileCacheDao DownloadFileCacheDao { get; }

        public abstract IFileCacheDao PresentationFileCacheDao { get; }

        public abstract IStorageEntryInfoCacheDao StorageEntryInfoCacheDao { get; }
    }
}
