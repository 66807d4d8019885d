using System.Collections.Generic;
using Fenvivia.Common.Storage.FileCache;
using Fenvivia.Common.Helpers;

namespace Fenvivia.Common.Storage.FileCache
{
    /// <summary>
    /// Dao that only counts statistics and wraps other FileCacheDaos (mainly used by platform specific implementations)
    /// </summary>
    public class FileCacheHolderDao : IFileCacheDao
    {
        #region Implementation of IFileCacheDao

        private IFileCacheDao _fileCacheDao;

        /// <summary>
        /// Constructor that gets a FileCacheDao passed in
        /// </summary>
        /// <param name="fileCacheDao">the filecachedao to work with</param>
        public FileCacheHolderDao(IFileCacheDao fileCacheDao)
        {
            // The argument is stored without a null check, and every member below dereferences it,
            // so a null argument only fails on first use.
            _fileCacheDao = fileCacheDao;
        }

        public long CurrentSize
        {
            get { return _fileCacheDao.CurrentSize; }
        }

        /// <summary>
        /// No limit is kept here: reading and writing both go to the wrapped store, so a write
        /// changes that store's limit.
        /// </summary>
        public long MaxSize 
        { 
            get { return _fileCacheDao.MaxSize; }
            set { _fileCacheDao.MaxSize = value; }
        }

        public void Insert(string id, string filePath, long fileSize)
        {
            _fileCacheDao.Insert(id, filePath, fileSize);
        }

        public bool Remove(string id)
        {
            return _fileCacheDao.Remove(id);
        }

        /// <summary>
        /// This is an explicit interface implementation, so Invalidate is only callable through an
        /// IFileCacheDao reference.
        /// </summary>
        void IFileCacheDao.Invalidate()
        {
            _fileCacheDao.Invalidate();
        }

        public void Reset()
        {
            _fileCacheDao.Reset();
        }

        public string GetFilePath(string id)
        {
            return _fileCacheDao.GetFilePath(id);
        }
        #endregion
    }
}
