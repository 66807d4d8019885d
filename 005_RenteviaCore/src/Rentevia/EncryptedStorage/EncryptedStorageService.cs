/*
 * Implements the encrypted storage contract on top of two file-cache DAOs from DaoFactory, one for
 * downloads and one for presentation. CreateEncryptedStorage hands the DaoFactory DAOs, with the
 * encryption and user-management services, to a new EncryptedStorage wrapper. The other methods
 * read or change DAOs fetched from the same DaoFactory properties for limits, sizes, clearing and
 * paths.
 */
using System;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Fenvivia.Common.Dao;
using Fenvivia.Common.Http;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.EncryptedStorage
{
    public class EncryptedStorageService : IEncryptedStorageService
    {
        public EncryptedStorageService(Core.IEncryptionService encryptionService, IUserManagementService userManagementService)
        {
            EncryptionService = encryptionService;
            UserManagementService = userManagementService;
        }

        /// <summary>
        /// The services are read when each wrapper is created, so replacing them later leaves
        /// existing wrappers with the ones they were given.
        /// </summary>
        public Core.IEncryptionService EncryptionService { get; set; }

        public IUserManagementService UserManagementService { get; set; }

        public IStorageOperator CreateEncryptedStorage(IStorageOperator storageOperator, RenteviaSdk sdk)
        {
            return new EncryptedStorage(storageOperator, sdk, EncryptionService, UserManagementService, DaoFactory.DownloadFileCacheDao, DaoFactory.PresentationFileCacheDao);
        }

        public void SetMaxCacheSize(long cacheSize)
        {
            // The total is split with integer division, so an odd size loses a byte: 1001 gives
            // 500 to each cache, and GetMaxCacheSize then reports 1000.
            DaoFactory.DownloadFileCacheDao.MaxSize = cacheSize / 2;
            DaoFactory.PresentationFileCacheDao.MaxSize = cacheSize / 2;
        }

        public long GetMaxCacheSize()
        {
            // The total is recomputed from both DAO limits, so limits set on the DAOs directly are
            // reflected too.
            return DaoFactory.PresentationFileCacheDao.MaxSize + DaoFactory.DownloadFileCacheDao.MaxSize;
        }

        public async Task ClearDownloadCache()
        {
            await DaoFactory.DownloadFileCacheDao.Clear();
        }

        public async Task ClearPresentationCache()
        {
            await DaoFactory.PresentationFileCacheDao.Clear();
        }

        public void ClearCache()
        {
            // Both clears are started, presentation first, and neither is awaited, so this returns
            // before they complete.
            ClearPresentationCache();
            ClearDownloadCache();
        }

        public long GetPresentationCacheSize()
        {
            return DaoFactory.PresentationFileCacheDao.CurrentSize;
        }

        public long GetDownloadCacheSize()
        {
            return DaoFactory.DownloadFileCacheDao.CurrentSize;
        }

        public string CalculateDownloadPath(StorageEntryInfo item)
        {
            // Only the entry id is passed to resolve the path; the entry's other fields are not
            // used.
            return DaoFactory.DownloadFileCacheDao.GetFilePath(item.Id);
        }

        public string CalculatePresentationPath(StorageEntryInfo item)
        {
            return DaoFactory.PresentationFileCacheDao.GetFilePath(item.Id);
        }
    }
}
