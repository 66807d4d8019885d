/*
 * Declares the contract for wrapping a storage operator with encryption and for managing two file
 * caches, download and presentation: their size limit, current usage, clearing and per-entry file
 * paths.
 */
using System.Threading.Tasks;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Declaration;

namespace Rentevia.Core
{
    public interface IEncryptedStorageService
    {
		IStorageOperator CreateEncryptedStorage(IStorageOperator storageOperator, RenteviaSdk sdk);

        void SetMaxCacheSize(long cacheSize);
        long GetPresentationCacheSize();
        long GetDownloadCacheSize();
        long GetMaxCacheSize();
        Task ClearDownloadCache();
        Task ClearPresentationCache();
        void ClearCache();

        string CalculateDownloadPath(StorageEntryInfo item);
        string CalculatePresentationPath(StorageEntryInfo item);
    }
}
