/*
 * Keeps a short-lived record of the access rights and share modes noted for virtual paths, so that
 * Contains can tell whether an exact pair was seen before. Add fills two tree caches: one maps a
 * physical path to its virtual path, and the other maps a virtual path to a set of rights/share
 * pairs. File cache invalidations arrive with physical paths, and the first map lets them find and
 * drop the matching virtual entry. The single instance registers itself with FileCache to receive
 * these callbacks, and all cache access runs under one lock.
 */
using System;
using System.Collections.Generic;
using Rentevia.Desktop.IO;
using Fenvivia.Common.Cache;
using Fenvivia.Common.IO;

namespace Rentevia.Desktop
{
    public class AccessibleDirectoryCache : IFileCacheDelegate
    {
        /// <summary>
        /// Both caches use this configuration: at most 100000 items and an expiration time of two
        /// seconds.
        /// </summary>
        private static readonly CacheConfiguration CacheConfiguration = new CacheConfiguration
        {
            #region externalized string
            Name = df.aof(1695650023),
            #endregion
            MaximumItems = 100000,
            ExpirationTime = TimeSpan.FromSeconds(2)
        };

        private readonly object syncObject = new object();
        private readonly TreeCache<string> _cache = CacheFactory.CreateTreeCache<string>(CacheConfiguration);
        private readonly TreeCache<HashSet<DirAccessFlags>> _dirCache = CacheFactory.CreateTreeCache<HashSet<DirAccessFlags>>(CacheConfiguration);
        /// <summary>
        /// Built once at type initialisation, and the constructor is private, so this is the only
        /// instance registered with FileCache.
        /// </summary>
        private static readonly AccessibleDirectoryCache _current = new AccessibleDirectoryCache();
        public static AccessibleDirectoryCache Current
        {
            get
            {
                return _current;
            }
        }

        private AccessibleDirectoryCache()
        {
            FileCache.RegisterDelegate(this);
        }

        public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
        {
            // A flush, a length change or a time change leaves the entries in place; any other
            // reason removes the entries for the affected paths.
            var exceptedReasons = new List<FileCacheItemInvalidatedReason>()
            {
                FileCacheItemInvalidatedReason.FileFlushed,
                FileCacheItemInvalidatedReason.FileLengthChanged,
                FileCacheItemInvalidatedReason.TimesChanged
            };
            if (exceptedReasons.Contains(args.Reason))
            {
                return;
            }

            lock (syncObject)
            {
                foreach (var path in args.PhysicalPaths)
                {
                    var directoryPath = path;
                    // For a header file the path is shortened to its directory, and the lookup and
                    // removal below use that directory path.
                    if (FilenameHelper.IsRenteviaHeaderFilename(Fenvivia.Common.IO.Path.GetFileName(directoryPath)))
                    {
                        directoryPath = Fenvivia.Common.IO.Path.GetDirectoryName(directoryPath);
                        // A header path with no parent directory ends the whole method, so any
                        // later paths in args.PhysicalPaths are not processed.
                        if (directoryPath == null)
                        {
                            return;
                        }
                    }
                    string virtualPath;
                    // The flag set is keyed by virtual path, so that path is read from _cache
                    // before both entries are removed. A path that was never added changes
                    // nothing.
                    if (_cache.TryGetValue(directoryPath, out virtualPath))
                    {
                        _cache.Remove(directoryPath);
                        _dirCache.Remove(virtualPath);
                    }
                }
            }
        }

        public void OnInvalidated()
        {
            lock (syncObject)
            {
                _cache.Reset();
                _dirCache.Reset();
            }
        }

        /// <summary>
        /// Maps physicalPath to virtualPath for later invalidation and adds the pair to the virtual
        /// path's set. DirAccessFlags compares by value, so adding the same pair twice leaves one
        /// entry.
        /// </summary>
        public void Add(string physicalPath, string virtualPath, FileSystemRights rights, FileShare share)
        {
            if (!FileCache.IsGlobalCachingEnabled)
            {
                return;
            }

            lock (syncObject)
            {
                _cache.AddOrUpdate(physicalPath, virtualPath);
                HashSet<DirAccessFlags> dirFlags;
                if (!_dirCache.TryGetValue(virtualPath, out dirFlags))
                {
                    dirFlags = new HashSet<DirAccessFlags>();
                    _dirCache.AddOrUpdate(virtualPath, dirFlags);
                }
                var cachedItem = new DirAccessFlags() { Rights = rights, Share = share };
                dirFlags.Add(cachedItem);
            }
        }

        /// <summary>
        /// Only an exact pair matches. A record of Read combined with another right does not
        /// satisfy a query for Read alone, because the lookup uses DirAccessFlags equality and not
        /// a flag-bit test.
        /// </summary>
        public bool Contains(string virtualPath, FileSystemRights rights, FileShare share)
        {
            if (!FileCache.IsGlobalCachingEnabled)
            {
                return false;
            }

            lock (syncObject)
            {
                HashSet<DirAccessFlags> dirFlags;
                if (!_dirCache.TryGetValue(virtualPath, out dirFlags))
                {
                    return false;
                }
                return dirFlags.Contains(new DirAccessFlags() { Rights = rights, Share = share });
            }
        }

        private sealed class DirAccessFlags
        {
            public FileSystemRights Rights;
            public FileShare Share;

            private bool Equals(DirAccessFlags other)
            {
                return Rights == other.Rights && Share == other.Share;
            }

            public override bool Equals(object obj)
            {
                if (ReferenceEquals(null, obj)) return false;
                if (ReferenceEquals(this, obj)) return true;
                if (obj.GetType() != this.GetType()) return false;
                return Equals((DirAccessFlags)obj);
            }

            public override int GetHashCode()
            {
                unchecked
                {
                    // Unchecked lets the multiplication by 397 wrap on overflow instead of
                    // throwing.
                    return ((int)Rights * 397) ^ (int)Share;
                }
            }
        }
    }
}
