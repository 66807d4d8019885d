/*
 * Keeps a short-lived record of which virtual directories have already been opened with a given
 * pairing of access rights and share mode, so callers can skip repeating that check. Add stores a
 * physical-to-virtual path mapping plus the rights/share pair under the virtual path, and Contains
 * looks the pair up. The instance registers itself with FileCache and drops entries when FileCache
 * reports changes. One lock guards both tree caches, so the mapping and the rights sets are always
 * changed together.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using Rentevia.Core.Annotations;
using Rentevia.Core.Helper;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Extensions;
using Fenvivia.Common.IO;
using Log = Fenvivia.Common.Logging.Log;

namespace Rentevia.Desktop
{
    public partial class AccessibleDirectoryCache : IFileCacheDelegate
    {
        /// <summary>
        /// Both tree caches share this configuration. Entries expire two seconds after they are
        /// stored, and each cache holds at most 100,000 items.
        /// </summary>
        private static readonly CacheConfiguration Configuration = new CacheConfiguration
        {
            Name = MethodBase.GetCurrentMethod().DeclaringType?.Name,

            MaximumItems = 100_000,
            ExpirationTime = System.TimeSpan.FromSeconds(2)
        };

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private static readonly AccessibleDirectoryCache Singleton = new AccessibleDirectoryCache();

        [NotNull]
        public static AccessibleDirectoryCache Current
        {
            get { return Singleton; }
        }

        /// <summary>
        /// Guards both caches at once, so an invalidation cannot remove a mapping while Add is
        /// halfway through writing it.
        /// </summary>
        private readonly object _sync = new object();
        private readonly TreeCache<string> _physicalToVirtualLookup = CacheFactory.CreateTreeCache<string>(Configuration, (Log) null);
        private readonly TreeCache<HashSet<RightsShareKey>> _accessibleDirectories = CacheFactory.CreateTreeCache<HashSet<RightsShareKey>>(Configuration, (Log) null);

        private AccessibleDirectoryCache()
        {
            // Registering here means invalidation callbacks start as soon as the static Singleton
            // is created.
            FileCache.RegisterDelegate(this);
        }

        public void OnItemInvalidated(FileCacheItemInvalidatedEventArgs args)
        {
            // These reasons return before the lock is taken, so they leave all cached entries in
            // place.
            var exclusionReasons = new List<FileCacheItemInvalidatedReason>
            {
                FileCacheItemInvalidatedReason.GetAttributes,
                FileCacheItemInvalidatedReason.IsDirectory,
                FileCacheItemInvalidatedReason.Write
            };

            if (exclusionReasons.Contains(args.Reason))
            {
                // Those methods called often and should not affect cache!
                return;
            }

            lock (_sync)
            {
                foreach (var invalidatedItem in args.PhysicalPaths)
                {
                    var physicalPath = invalidatedItem;

                    // A change to a header file counts against its containing directory, because
                    // directories are cached by their own physical path.
                    if (FilenameHelper.IsRenteviaHeaderFilename(Path.GetFileName(physicalPath)))
                    {
                        physicalPath = Path.GetDirectoryName(physicalPath);

                        if (physicalPath == null)
                        {
                            return;
                        }
                    }

                    string virtualPath;
                    // A physical path with no mapping was never added, so there is nothing to
                    // remove for it.
                    if (_physicalToVirtualLookup.TryGetValue(physicalPath, out virtualPath))
                    {
                        _physicalToVirtualLookup.Remove(physicalPath);
                        // The virtual entry is removed as a whole, which drops every rights/share
                        // pair recorded for that directory.
                        _accessibleDirectories.Remove(virtualPath);
                    }
                }
            }
        }

        public void OnInvalidated()
        {
            lock (_sync)
            {
                // Called when the whole file cache is invalidated, so both caches are emptied
                // together.
                _physicalToVirtualLookup.Reset();
                _accessibleDirectories.Reset();
            }
        }

        public void Add(string physicalPath, string virtualPath, FileSystemRights rights, FileShare share)
        {
            // When global caching is off, nothing is recorded, and Contains also returns false.
            if (!FileCache.IsGlobalCachingEnabled)
            {
                return;
            }

            lock (_sync)
            {
                // If the physical path was mapped before, its mapping is overwritten with the new
                // virtual path.
                _physicalToVirtualLookup.AddOrUpdate(physicalPath, virtualPath);

                HashSet<RightsShareKey> rightsAndShares;

                if (!_accessibleDirectories.TryGetValue(virtualPath, out rightsAndShares))
                {
                    rightsAndShares = new HashSet<RightsShareKey>();
                    _accessibleDirectories.AddOrUpdate(virtualPath, rightsAndShares);
                }

                var combination = new RightsShareKey
                {
                    Rights = rights,
                    Share = share
                };

                // The set deduplicates through the key's Equals and GetHashCode, so adding the
                // same rights and share again has no effect.
                rightsAndShares.Add(combination);
            }
        }

        public bool Contains(string virtualPath, FileSystemRights rights, FileShare share)
        {
            if (!FileCache.IsGlobalCachingEnabled)
            {
                return false;
            }

            lock (_sync)
            {
                HashSet<RightsShareKey> rightsAndShares;

                if (!_accessibleDirectories.TryGetValue(virtualPath, out rightsAndShares))
                {
                    return false;
                }

                // This returns true only when this exact rights and share pair was added for the
                // virtual path and has not expired or been invalidated.
                return rightsAndShares.Contains(new RightsShareKey
                {
                    Rights = rights,
                    Share = share
                });
            }
        }

        private sealed partial class RightsShareKey
        {
            public FileSystemRights Rights;
            public FileShare Share;

            public override bool Equals(object o)
            {
                if (ReferenceEquals(null, o))
                {
                    return false;
                }

                if (ReferenceEquals(this, o))
                {
                    return true;
                }

                if (o.GetType() != GetType())
                {
                    return false;
                }

                // By this point o is a non-null RightsShareKey of the same runtime type, so the
                // typed comparison takes over.
                return Equals((RightsShareKey) o);
            }

            public override int GetHashCode()
            {
                // The hash combines both fields. For example, Rights 1 and Share 3 give 1*397 ^ 3
                // = 398.
                var hashCode = (int) Rights;
                hashCode = (hashCode * 397) ^ (int) Share;
                return hashCode;
            }
        }
    }
}
