/*
 * Returns null for every DAO, so callers given this factory receive no mobile-location, file-cache
 * or storage-entry-cache DAO and must handle null themselves.
 */
namespace Fenvivia.Common.Dao
{
    public class DaoFactoryImpl : AbstractDaoFactory
    {
        /// <summary>
        /// Every property in this factory returns null, including the three documented below.
        /// </summary>
        public override IMobileLocationDao MobileLocationDao
        {
            get { return null; }
        }

        /// <summary>
        /// Returns a DAO for handling cached downloaded files.
        /// </summary>
        public override Storage.FileCache.IFileCacheDao DownloadFileCacheDao
        {
            get { return null; }
        }

        /// <summary>
        /// Returns a DAO for handling cached previously viewed files.
        /// </summary>
        public override Storage.FileCache.IFileCacheDao PresentationFileCacheDao
        {
            get { return null; }
        }

        /// <summary>
        /// Returns a DAO for handling storage entry info cache.
        /// </summary>
        public override IStorageEntryInfoCacheDao StorageEntryInfoCacheDao
        {
            get { return null; }
        }
    }
}
