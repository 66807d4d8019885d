using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Alphaleonis.Win32.Filesystem;
using Rentevia.Common.IO;
using Rentevia.Common.Tracing;
using Rentevia.Core;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Caches metadata and contents of files to improve performance.
    /// </summary>
    public class FileCache
    {
        /* performance optimization */
        public bool PerformNetworkCaching = false;

        /* performance monitoring */
        private int metadataRequestCounter = 0;
        /// <summary>
        /// Counters ending in 2 count only unexpired hits. The plain hit counters count any key
        /// found.
        /// </summary>
        private int metadataRequestHitCounter = 0;
        private int metadataRequestHitCounter2 = 0;
        private int metadataRequestMissCounter = 0;
        private int openDirRequestCounter = 0;
        private int openDirRequestHitCounter = 0;
        private int openDirRequestHitCounter2 = 0;
        private int openDirRequestMissCounter = 0;

        /// <summary>
        /// The singleton instance.
        /// </summary>
        private static FileCache current;

        /// <summary>
        /// The time until cached entries for files expire, in milliseconds.
        /// </summary>
        public int Timeout = 2000;

        /// <summary>
        /// If false, no caching happens.
        /// </summary>
        public bool Enabled = Core.Configuration.Instance.UseCache;

        /// <summary>
        /// Protects the metadata cache.
        /// </summary>
        private readonly object mdLock = new object();

        /// <summary>
        /// The metadata cache.
        /// </summary>
        private readonly Dictionary<string, Metadata> mdCache = new Dictionary<string, Metadata>();

        /// <summary>
        /// Protects the file contents cache.
        /// </summary>
        private readonly object fcLock = new object();

        /// <summary>
        /// The file contents cache.
        /// </summary>
        private readonly Dictionary<string, Content> fcCache = new Dictionary<string, Content>();

        /// <summary>
        /// Protects the cache of open directories.
        /// </summary>
        private object openCacheLock = new object();

        /// <summary>
        /// Contains paths of open directories.
        /// </summary>
        private readonly Dictionary<string, HashSet<TrippleKey<string, FileSystemRights, FileShare>>> openCache = new Dictionary<string, HashSet<TrippleKey<string, FileSystemRights, FileShare>>>();

        /// <summary>
        /// Caches desired acces and share mode for open directories.
        /// </summary>
        private readonly Dictionary<TrippleKey<string, FileSystemRights, FileShare>, DateTime> reqCache = new Dictionary<TrippleKey<string, FileSystemRights, FileShare>, DateTime>();

        /// <summary>
        /// Instantiates a new instance of the FileCache class.
        /// </summary>
        public FileCache()
        {
            TraceConfig.Default.TraceVerbose("Creating file cache");
            // A background thread does not keep the process alive. It runs until the process ends,
            // the thread is aborted, or an exception leaves its loop.
            var cleanupThread = new Thread(CleanUp) { IsBackground = true };
            cleanupThread.Start();
        }

        /// <summary>
        /// Thread that periodically clears cached entries.
        /// </summary>
        private void CleanUp()
        {
            try
            {
                while (true)
                {
                    // Each cache is cleared under its own lock, so a reader holding that lock
                    // never sees it half cleared.
                    lock (this.mdLock)
                    {
                        this.mdCache.Clear();
                    }

                    lock (this.fcLock)
                    {
                        this.fcCache.Clear();
                    }

                    // Both open-directory maps are cleared under one lock so they never disagree
                    // about which requests exist.
                    lock (this.openCacheLock)
                    {
                        this.reqCache.Clear();
                        this.openCache.Clear();
                    }

                    // The whole cache is cleared every 120000 ms (2 min), or every 6 min with
                    // network caching. The flag is read once per pass, so a change applies after
                    // the current sleep.
                    var factor = this.PerformNetworkCaching ? 3 : 1;
                    Thread.Sleep(120000 * factor);
                }
            }
            catch (ThreadAbortException)
            {
                //expected
            }
            catch (Exception ex)
            {
                // Any other exception ends the loop after it is logged, and periodic clearing
                // stops for this instance.
                TraceConfig.Default.TraceWarning(ex);
            }
        }

        /// <summary>
        /// Removes a path from the cache.
        /// </summary>
        /// <param name="path">The path.</param>
        public void Invalidate(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                this.InvalidateMetadata(path);
                this.InvalidateContents(path);
                // The parent's cached listing holds this entry too. It must go as well, or the
                // lookup through the parent listing would keep returning the old details.
                this.InvalidateContents(FileSystemUtils.GetDirectoryName(path));
            }
        }

        /// <summary>
        /// Tries to get the infos about a path from local cache.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="info">The infos.</param>
        /// <returns>True in cache hit, otherwise false.</returns>
        private bool GetCachedFileSystemEntryInfo(string path, out FileSystemEntryInfo info)
        {
            // Expired entries are removed here, so this writes to mdCache as well as reading it.
            // Both callers hold mdLock around it.
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                info = null;

                if (!this.Enabled)
                {
                    return false;
                }

                var now = DateTime.Now;
                // Keys are stored in uniform form, so lookups must use the same form to match.
                path = FileSystemUtils.GetUniformPath(path);
                Metadata result;
                if (this.mdCache.TryGetValue(path, out result))
                {
                    var slowdownFactor = path.IsNetworkDrive() ? 10 : 1;
                    // The entry lifetime is Timeout, or ten times that on a network drive. With
                    // the default 2000 that is 2 s locally and 20 s on a network drive.
                    var validUntil = result.Timestamp.AddMilliseconds(this.Timeout * slowdownFactor);
                    // The bound is inclusive: an entry exactly at its expiry time is still a hit.
                    if (validUntil >= now)
                    {
                        /* hit */
                        info = result.Info;
                        return true;
                    }

                    /* expired */
                    this.mdCache.Remove(path);
                }

                /* miss */
                return false;
            }
        }

        /// <summary>
        /// Tries to get the infos about a directories content from local cache.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="infos">The infos.</param>
        /// <returns>True in cache hit, otherwise false.</returns>
        private bool GetCachedFileSystemEntryInfos(string path, out List<FileSystemEntryInfo> infos)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                infos = null;

                // Only network-drive listings are served from cache. Local paths always miss here,
                // so their listings are read from disk on every call.
                if (!this.Enabled || !path.IsNetworkDrive())
                {
                    return false;
                }

                var now = DateTime.Now;
                this.metadataRequestCounter++;
                Content result;
                if (this.fcCache.TryGetValue(path, out result))
                {
                    // This counts every key found, expired or not. Only unexpired hits are counted
                    // in metadataRequestHitCounter2.
                    this.metadataRequestHitCounter++;
                    // Listings live Timeout * 10 * 2 ms, which is 40000 ms (40 s) with the default
                    // 2000, longer than single entries on the same network drive.
                    var validUntil = result.Timestamp.AddMilliseconds(this.Timeout * 10 * 2);
                    if (validUntil >= now)
                    {
                        /* hit */
                        this.metadataRequestHitCounter2++;
                        infos = result.Infos;
                        return true;
                    }

                    /* expired */
                    this.fcCache.Remove(path);
                }

                /* miss */
                this.metadataRequestMissCounter++;
                return false;
            }
        }

        /// <summary>
        /// Removes a path from the metadata cache.
        /// </summary>
        /// <param name="path">The path.</param>
        public void InvalidateMetadata(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                if (!this.Enabled)
                {
                    return;
                }

                TraceConfig.Default.TraceVerbose("Invalidate: {0}", path);
                FileSystemEntryInfo entryInfo;
                path = path.GetUniformPath();
                lock (this.mdLock)
                {
                    // An expired entry is already removed inside this call, so either way no entry
                    // for the path is left afterwards.
                    if (this.GetCachedFileSystemEntryInfo(path, out entryInfo))
                    {
                        this.mdCache.Remove(path);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a path from the content cache.
        /// </summary>
        /// <param name="path">The path.</param>
        public void InvalidateContents(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                if (!this.Enabled)
                {
                    return;
                }

                TraceConfig.Default.TraceVerbose("Invalidate: {0}", path);
                path = path.GetUniformPath();
                lock (this.fcLock)
                {
                    this.fcCache.Remove(path);
                }
            }
        }

        /// <summary>
        /// Removes a path from the open cache.
        /// </summary>
        /// <param name="mixedPath">The path.</param>
        public void InvalidateOpen(string mixedPath)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                // Open-directory caching needs both Enabled and PerformNetworkCaching. Otherwise
                // nothing is removed here.
                if (!this.Enabled || !this.PerformNetworkCaching)
                {
                    return;
                }

                TraceConfig.Default.TraceVerbose("Invalidate: {0}", mixedPath);
                HashSet<TrippleKey<string, FileSystemRights, FileShare>> readPathSet;
                lock (this.openCacheLock)
                {
                    // openCache is keyed by the path exactly as given, without normalising.
                    // Invalidation only finds entries added with the same spelling.
                    if (this.openCache.TryGetValue(mixedPath, out readPathSet))
                    {
                        // Every request recorded for the path is dropped first, then the set
                        // itself, so no reqCache key outlives its path.
                        foreach (var key in readPathSet)
                        {
                            this.reqCache.Remove(key);
                        }

                        this.openCache.Remove(mixedPath);
                    }
                }
            }
        }

        /// <summary>
        /// Tries to get the file info of a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The info.</returns>
        public FileSystemEntryInfo GetFileSystemEntryInfo(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                TraceConfig.Default.TraceVerbose("Get: {0}", path);
                FileSystemEntryInfo info;
                path = path.GetUniformPath();
                lock (this.mdLock)
                {
                    if (!this.GetCachedFileSystemEntryInfo(path, out info))
                    {
                        /* miss, cache var to avoid multiple completions */
                        List<FileSystemEntryInfo> cachedInfo = null;

                        /* get directory name to fetch cache for dictionary entries */
                        var dir = FileSystemUtils.GetDirectoryName(path);
                        var name = FileSystemUtils.GetFileName(path);
                        // When the parent's listing is cached, the entry is picked from it by
                        // case-insensitive name instead of querying the disk. If no name matches,
                        // info stays null and that null is cached below as "does not exist" until
                        // it expires. A null dir or name skips this path.
                        bool listed;
                        lock (this.fcLock)
                        {
                            listed = dir != null && name != null && this.GetCachedFileSystemEntryInfos(dir, out cachedInfo);
                        }

                        if (listed)
                        {
                            info = cachedInfo == null ? null : cachedInfo.FirstOrDefault(e => e.FileName.ToLower() == name.ToLower());
                        }
                        else
                        {
                            /* this caused too many requests, even exceptions */
                            try
                            {
                                // Any failure leaves info null. A null result from the call also
                                // ends up here, through the FileName access. The null is then
                                // cached as a missing entry for the full lifetime.
                                info = File.GetFileSystemEntryInfo(path);

                                // A blank name is replaced by the drive's folder name. System and
                                // Hidden are cleared so the entry is listed as a normal folder.
                                if (string.IsNullOrWhiteSpace(info.FileName))
                                {
                                    info.Win32FindData.cFileName = path.GetFolderNameForDrive();
                                    info.Win32FindData.dwFileAttributes &= ~FileAttributes.System;
                                    info.Win32FindData.dwFileAttributes &= ~FileAttributes.Hidden;
                                }
                            }
                            catch (Exception)
                            {
                            }
                        }

                        // Enabled is checked again because the lookup above returns false when
                        // caching is off. The miss path still runs then, but nothing may be
                        // stored.
                        if (this.Enabled)
                        {
                            this.mdCache[path] = new Metadata(DateTime.Now, info);
                        }
                    }
                }

                return info;
            }
        }

        /// <summary>
        /// Tries to get the file infos of a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The infos.</returns>
        public List<FileSystemEntryInfo> GetFileSystemEntryInfos(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                TraceConfig.Default.TraceVerbose("Get: {0}", path);
                List<FileSystemEntryInfo> infos = null;
                path = path.GetUniformPath();
                lock (this.fcLock)
                {
                    if (!this.GetCachedFileSystemEntryInfos(path, out infos))
                    {
                        /* miss */
                        try
                        {
                            // The enumerator is driven by hand so that one failing entry is logged
                            // and skipped instead of ending the whole listing.
                            var enumerator = Directory.GetFullFileSystemEntries(path).GetEnumerator();
                            infos = new List<FileSystemEntryInfo>();
                            while (true)
                            {
                                try
                                {
                                    if (!enumerator.MoveNext())
                                    {
                                        break;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    TraceConfig.Default.TraceWarning(ex);
                                    continue;
                                }

                                infos.Add(enumerator.Current);
                            }
                        }
                        catch (System.IO.IOException)
                        {
                            /* directory not found, etc. */
                        }

                        if (this.Enabled)
                        {
                            this.fcCache[path] = new Content(DateTime.Now, infos);
                        }
                    }
                }

                return infos;
            }
        }

        /// <summary>
        /// Tries to get the directory infos of a path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>The infos.</returns>
        public List<FileSystemEntryInfo> GetDirectoryEntryInfos(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                TraceConfig.Default.TraceVerbose("Get Dirs: {0}", path);
                path = path.GetUniformPath();
                // GetFileSystemEntryInfos normalises the path again, so it gets the same key
                // either way.
                var infos = this.GetFileSystemEntryInfos(path);
                if (infos == null)
                {
                    return new List<FileSystemEntryInfo>();
                }

                return infos.Where(
                    fi => fi.IsDirectory
                ).ToList();
            }
        }

        /// <summary>
        /// Checks if an open directory request was recently handled.
        /// </summary>
        /// <param name="mixedPath">The path.</param>
        /// <param name="DesiredAccess">The access rights.</param>
        /// <param name="ShareMode">The share mode.</param>
        /// <returns>True if request is cached, otherwise false.</returns>
        public bool CanOpenDirectory(string mixedPath, FileSystemRights DesiredAccess, FileShare ShareMode)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                // Without both flags every query is a miss, so callers always perform the real
                // open.
                if (!this.Enabled || !this.PerformNetworkCaching)
                {
                    return false;
                }

                TraceConfig.Default.TraceVerbose("Query: {0}/{1}/{2}", mixedPath, DesiredAccess, ShareMode);
                var now = DateTime.Now;
                // The key combines path, access and share mode, so a request seen with one
                // combination never answers for another.
                var key = new TrippleKey<string, FileSystemRights, FileShare>(mixedPath, DesiredAccess, ShareMode);
                openDirRequestCounter++;

                lock (this.openCacheLock)
                {
                    DateTime timestamp;
                    if (this.reqCache.TryGetValue(key, out timestamp))
                    {
                        this.openDirRequestHitCounter++;
                        // Open requests live Timeout * 10 * 2 ms, which is 40 s with the default
                        // 2000.
                        var validUntil = timestamp.AddMilliseconds(this.Timeout * 10 * 2);
                        if (validUntil >= now)
                        {
                            /* hit */
                            this.openDirRequestHitCounter2++;
                            return true;
                        }
                        else
                        {
                            /* expired, remove */
                            HashSet<TrippleKey<string, FileSystemRights, FileShare>> reqs;
                            // The expired key is also removed from its path's set so openCache and
                            // reqCache stay in step.
                            if (this.openCache.TryGetValue(mixedPath, out reqs))
                            {
                                reqs.Remove(key);
                            }

                            this.reqCache.Remove(key);
                        }
                    }
                }

                /* miss */
                this.openDirRequestMissCounter++;
                return false;
            }
        }

        /// <summary>
        /// Determines whether a path exists.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>True if exists, otherwise false.</returns>
        public bool Exists(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                TraceConfig.Default.TraceVerbose("Exists: {0}", path);
                var result = this.GetFileSystemEntryInfo(path);
                // A null result means either that the path is missing or that the lookup failed.
                // The two are not told apart.
                return result != null;
            }
        }

        /// <summary>
        /// Determines whether a path is a directory.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>True if is a directory, otherwise false.</returns>
        public bool DirectoryExists(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                TraceConfig.Default.TraceVerbose("DirectoryExists: {0}", path);
                var result = this.GetFileSystemEntryInfo(path);
                // A failed lookup gives false here, the same as an existing file.
                return result != null && result.IsDirectory;
            }
        }

        /// <summary>
        /// Determines whether a path is a file.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns>True if is a file, otherwise false.</returns>
        public bool FileExists(string path)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                TraceConfig.Default.TraceVerbose("FileExists: {0}", path);
                var result = this.GetFileSystemEntryInfo(path);
                return result != null && result.IsFile;
            }
        }

        /// <summary>
        /// Adds an entry to the metadata cache.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="file">The info.</param>
        public void AddFileSystemEntryInfo(string path, FileSystemEntryInfo file)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                if (!this.Enabled)
                {
                    return;
                }

                path = path.GetUniformPath();
                lock (this.mdLock)
                {
                    this.mdCache[path] = new Metadata(DateTime.Now, file);
                }
            }
        }

        /// <summary>
        /// Adds an entry to the content cache.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <param name="infos">The infos.</param>
        public void AddContent(string path, List<FileSystemEntryInfo> infos)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                // Listings are stored only for network drives, matching the read side. The drive
                // check runs on the path as given.
                if (!this.Enabled || !path.IsNetworkDrive())
                {
                    return;
                }

                path = path.GetUniformPath();
                lock (this.fcLock)
                {
                    this.fcCache[path] = new Content(DateTime.Now, infos);
                }
            }
        }

        /// <summary>
        /// Adds an entry to the open directories cache.
        /// </summary>
        /// <param name="mixedPath">The path.</param>
        /// <param name="DesiredAccess">The access rights.</param>
        /// <param name="ShareMode">The share mode.</param>
        public void AddOpenDirectory(string mixedPath, FileSystemRights DesiredAccess, FileShare ShareMode)
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                if (!this.Enabled || !this.PerformNetworkCaching)
                {
                    return;
                }

                lock (this.openCacheLock)
                {
                    var key = new TrippleKey<string, FileSystemRights, FileShare>(mixedPath, DesiredAccess, ShareMode);
                    HashSet<TrippleKey<string, FileSystemRights, FileShare>> reqSet = null;
                    // Each path keeps a set of every request key added for it, so that
                    // InvalidateOpen can remove them all.
                    if (!this.openCache.TryGetValue(mixedPath, out reqSet))
                    {
                        reqSet = new HashSet<TrippleKey<string, FileSystemRights, FileShare>>();
                        this.openCache.Add(mixedPath, reqSet);
                    }

                    reqSet.Add(key);
                    // Adding the same request again resets its age.
                    this.reqCache[key] = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Gets or sets the singleton instance.
        /// </summary>
        /// <value>
        /// The singleton instance.
        /// </value>
        public static FileCache Current
        {
            get
            {
                // The instance is created on first access. Each new instance starts its own
                // cleanup thread.
                return current = current ?? new FileCache();
            }

            set
            {
                current = value;
            }
        }

        /// <summary>
        /// Removes all current cache entries.
        /// </summary>
        public static void Invalidate()
        {
            using (new TraceLogicalOperationScope("Cache", System.Reflection.MethodInfo.GetCurrentMethod().Name))
            {
                // Only the static reference is dropped. The next access to Current builds a new,
                // empty cache, and code still holding the old instance keeps using it.
                Current = null;
            }
        }

        /// <summary>
        /// Stores metadata.
        /// </summary>
        public struct Metadata
        {
            /// <summary>
            /// Timestamp is when the entry was stored. Expiry is measured from it.
            /// </summary>
            public DateTime Timestamp;
            public FileSystemEntryInfo Info;

            public Metadata(DateTime timestamp, FileSystemEntryInfo info)
            {
                this.Timestamp = timestamp;
                this.Info = info;
            }
        }

        /// <summary>
        /// Stores file contents.
        /// </summary>
        public struct Content
        {
            /// <summary>
            /// The timestamp is taken when the listing was stored. Infos may be null for a
            /// directory that could not be read.
            /// </summary>
            public DateTime Timestamp;
            public List<FileSystemEntryInfo> Infos;

            public Content(DateTime timestamp, List<FileSystemEntryInfo> infos)
            {
                this.Timestamp = timestamp;
                this.Infos = infos;
            }
        }
    }
}
