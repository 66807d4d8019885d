using System.Collections.Generic;
using System.Linq;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Forgets what the drive knew about items that were changed: the physical item of each
    /// virtual path, and what the file cache holds for each physical path.
    /// </summary>
    public class CacheManager
    {
        private static readonly CacheManager Instance = new CacheManager();

        public static CacheManager GetInstance() => Instance;

        public void PurgeCache(List<string> virtualPaths, List<string> physicalPaths)
        {
            foreach (var virtualPath in virtualPaths.Where(path => path != null))
            {
                PathComponentCache.GetInstance().Remove(virtualPath);
            }

            foreach (var physicalPath in physicalPaths.Where(path => path != null))
            {
                FileCache.Invalidate(FileCacheItemInvalidatedReason.ItemChanged, physicalPath, true);
            }
        }

        public void PurgeCache(string virtualPath, string physicalPath)
        {
            PurgeCache(new List<string> { virtualPath }, new List<string> { physicalPath });
        }

        public void PurgeCache(string virtualPath)
        {
            PurgeCache(new List<string> { virtualPath }, new List<string>());
        }

        /// <summary>After a delete: the paths whose item is gone are forgotten.</summary>
        public void ClearCacheIfNeeded()
        {
            PathComponentCache.GetInstance().RemoveMissing();
        }
    }
}
