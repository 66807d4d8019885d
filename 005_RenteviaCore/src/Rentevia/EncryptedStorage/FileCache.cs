using System;
using System.Threading;
using Fenvivia.Common.Storage;
using Fenvivia.Common.Storage.Settings;

namespace Rentevia.EncryptedStorage
{
    /// <summary>
    ///     This class contains 2 caches: One for encrypted files, one for plain files
    /// </summary>
    public class FileCache
    {
        private static FileCache instance;
        private readonly DiskLruCache cryptCache;
        private readonly DiskLruCache plainCache;
        /// <summary>
        /// 100 MiB (100 * 1024 * 1024 bytes), used whenever no usable cache is stored.
        /// </summary>
        private const int DefaultCacheSize = 104857600;
        private const string FileSeperatorChar = "\\";


        private FileCache()
        {
            //Get cryptCache from settings and cast it to DiskLruCache. Creates new cryptCache if none found
            if (!SettingsStorage.Stored("cryptCache"))
            {
                // The "c" folder must match the segment that CalculateCryptPath uses, or cached
                // paths fall outside this cache's root.
                this.cryptCache = new DiskLruCache(DefaultCacheSize, StorageService.GetLocalStorage().RootId + FileSeperatorChar + "c");
                this.Save();
            }
            else
            {
                this.cryptCache = SettingsStorage.Load<DiskLruCache>("cryptCache", true);
                // A key that is stored but loads as null falls back to a new default cache, which
                // is then saved over the old value.
                if (this.cryptCache == null)
                {
                    this.cryptCache = new DiskLruCache(DefaultCacheSize, StorageService.GetLocalStorage().RootId + FileSeperatorChar + "c");
                    this.Save();
                }
                else
                {
                    // Reapplies the limit kept in StoredMaxSize to the loaded cache, so a size set
                    // with SetCryptSize or SetPlainSize carries over into this session.
                    this.cryptCache.MaxSize = this.cryptCache.StoredMaxSize;
                }
            }

            //Get plainCache from settings and cast it to DiskLruCache. Creates new plainCache if none found
            if (!SettingsStorage.Stored("plainCache"))
            {
                // The "p" folder must match the segment that CalculatePlainPath uses.
                this.plainCache = new DiskLruCache(DefaultCacheSize, StorageService.GetLocalStorage().RootId + FileSeperatorChar + "p");
                this.Save();
            }
            else
            {
                this.plainCache = SettingsStorage.Load<DiskLruCache>("plainCache", true);
                if (this.plainCache == null)
                {
                    this.plainCache = new DiskLruCache(DefaultCacheSize, StorageService.GetLocalStorage().RootId + FileSeperatorChar + "p");
                    this.Save();
                }
                else
                {
                    this.plainCache.MaxSize = this.plainCache.StoredMaxSize;
                }
            }
        }

        /// <summary>
        ///     Returns the one and only cache instance
        /// </summary>
        public static FileCache Instance
        {
            get
            {
                // Created on first access; the constructor then loads both caches from settings or
                // creates them.
                return instance ?? (instance = new FileCache());
            }
        }


        /// <summary>
        /// Stores both caches to settings
        /// </summary>
        private void Save()
        {
            SettingsStorage.Save<DiskLruCache>("cryptCache", this.cryptCache, true);
            SettingsStorage.Save<DiskLruCache>("plainCache", this.plainCache, true);
        }

        /// <summary>
        ///     Generates a unique file path for the encrypted cache.
        /// </summary>
        /// <param name="item">The StorageEntryInfo that is going to be cached</param>
        public static String CalculateCryptPath(StorageEntryInfo item)
        {
            // Any change in Id, size or modification date gives a new path, so an outdated copy is
            // never found. Example: Id "a1", size 2048 and the modified date are joined into one
            // string like "a12048..." and that string's hash becomes the file name, ending in
            // ".bc".
            return StorageService.GetLocalStorage().RootId + FileSeperatorChar + "c" + FileSeperatorChar +
                   (item.Id + item.FileSize + item.LastModified).GetHashCode() + ".bc";
        }

        /// <summary>
        /// Generates a unique file path for the plain cache.
        /// </summary>
        /// <param name="item">The StorageEntryInfo that is going to be cached</param>
        public static String CalculatePlainPath(StorageEntryInfo item)
        {
            // Unlike the crypt path, the hash is a folder here and the entry's own name is kept as
            // the last segment, so the decrypted copy keeps its original file name.
            return StorageService.GetLocalStorage().RootId + FileSeperatorChar + "p" + FileSeperatorChar +
                   (item.Id + item.FileSize + item.LastModified).GetHashCode() + FileSeperatorChar + item.Name;
        }

        #region crypt

        /// <summary>
        ///     Put item to cache
        /// </summary>
        /// <param name="item">The StorageEntryInfo that is going to be cached</param>
        /// <returns>True if item was put to cache, false if item was not put to cache</returns>
        public bool PutCrypt(StorageEntryInfo item)
        {
            // Holding the lock over both Insert and Save keeps concurrent puts from saving a
            // half-updated cache.
            lock (this.cryptCache)
            {
                var ret = this.cryptCache.Insert(new DiskLruCache.DiskLruCacheEntry(CalculateCryptPath(item), item.FileSize));
                // Saved after every insert, so the stored entry list follows each change.
                this.Save();
                return ret;
            }
        }

        /// <summary>
        ///     Returns if item is in cache
        /// </summary>
        /// <param name="item">The StorageEntryInfo to look for in the cache</param>
        /// <returns>True if item was found, false if item was not found</returns>
        public bool HasCrypt(StorageEntryInfo item)
        {
            lock (this.cryptCache)
            {
                //Check if file is listed to be in the cache and in the filesystem
                var hasCache = this.cryptCache.Contains(CalculateCryptPath(item));
                // Both the cache record and the file on disk must exist; a file deleted outside
                // the cache still counts as missing.
                return hasCache && StorageService.GetLocalStorage().FileExists(CalculateCryptPath(item), default(CancellationToken));
            }
        }

        /// <summary>
        ///     Clears the cache
        /// </summary>
        public void ClearCrypt(CancellationToken cancellationToken)
        {
            this.cryptCache.Clear(cancellationToken);
            this.Save();
        }


        /// <summary>
        ///     Counts all bytes occupied in cache
        /// </summary>
        public long CryptCurrentSize()
        {
            return this.cryptCache.Count;
        }

        /// <summary>
        ///     Return the max cache size in bytes
        /// </summary>
        public long CryptMaxSize()
        {
            return this.cryptCache.MaxSize;
        }

        /// <summary>
        ///     Determines if cache is enabled
        /// </summary>
        public bool CryptEnabled()
        {
            return this.cryptCache.IsEnabled;
        }

        /// <summary>
        ///     Sets the max cache size in bytes
        /// </summary>
        public void SetCryptSize(long size)
        {
            // Saved right away so the new limit is written to settings with the cache.
            this.cryptCache.MaxSize = size;
            this.Save();
        }

        #endregion

        #region plain

        /// <summary>
        ///     Put item to cache
        /// </summary>
        /// <param name="item">The StorageEntryInfo that is going to be cached</param>
        /// <returns>True if item was put to cache, false if item was not put to cache</returns>
        public bool PutPlain(StorageEntryInfo item)
        {
            // Holding the lock over both Insert and Save keeps concurrent puts from saving a
            // half-updated cache.
            lock (this.plainCache)
            {
                var ret = this.plainCache.Insert(new DiskLruCache.DiskLruCacheEntry(CalculatePlainPath(item), item.FileSize));
                this.Save();
                return ret;
            }
        }

        /// <summary>
        ///     Returns if item is in cache
        /// </summary>
        /// <param name="item">The StorageEntryInfo to look for in the cache</param>
        /// <returns>True if item was found, false if item was not found</returns>
        public bool HasPlain(StorageEntryInfo item)
        {
            lock (this.plainCache)
            {
                //Check if file is listed to be in the cache and in the filesystem
                var hasCache = this.plainCache.Contains(CalculatePlainPath(item));
                return hasCache && StorageService.GetLocalStorage().FileExists(CalculatePlainPath(item), default(CancellationToken));
            }
        }

        /// <summary>
        ///     Clears the cache
        /// </summary>
        public void ClearPlain(CancellationToken cancellationToken)
        {
            this.plainCache.Clear(cancellationToken);
            this.Save();
        }


        /// <summary>
        ///     Counts all bytes occupied in cache
        /// </summary>
        public long PlainCurrentSize()
        {
            return this.plainCache.Count;
        }

        /// <summary>
        ///     Return the max cache size in bytes
        /// </summary>
        public long PlainMaxSize()
        {
            return this.plainCache.MaxSize;
        }

        /// <summary>
        ///     Determines if cache is enabled
        /// </summary>
        public bool PlainEnabled()
        {
            return this.plainCache.IsEnabled;
        }

        /// <summary>
        ///     Sets the max cache size in bytes
        /// </summary>
        public void SetPlainSize(long size)
        {
            this.plainCache.MaxSize = size;
            this.Save();
        }

        #endregion
    }
}
