using System;
using System.Collections.Concurrent;
using System.Linq;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Which physical item each virtual path of the drive stands for, as far as it was resolved
    /// or listed (encrypted names can't be told from the virtual ones otherwise).
    /// </summary>
    public class PathComponentCache
    {
        private static readonly PathComponentCache Instance = new PathComponentCache();

        private readonly ConcurrentDictionary<string, string> _physicalPaths = new ConcurrentDictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public static PathComponentCache GetInstance() => Instance;

        public bool TryAddToComponents(string physicalPath, string virtualPath)
        {
            if (string.IsNullOrEmpty(physicalPath) || string.IsNullOrEmpty(virtualPath))
            {
                return false;
            }

            _physicalPaths[Key(virtualPath)] = physicalPath;
            return true;
        }

        public bool TryGetCachedFilename(string virtualPath, out string physicalPath)
        {
            return _physicalPaths.TryGetValue(Key(virtualPath), out physicalPath);
        }

        /// <summary>Forgets the path and every path below it.</summary>
        public void Remove(string virtualPath)
        {
            var key = Key(virtualPath);
            foreach (var cached in _physicalPaths.Keys.Where(cached => cached.Equals(key, StringComparison.OrdinalIgnoreCase) || cached.StartsWith(key + Path.DirectorySeparatorChar, StringComparison.OrdinalIgnoreCase)))
            {
                _physicalPaths.TryRemove(cached, out _);
            }
        }

        /// <summary>Forgets the paths whose physical item is gone.</summary>
        public void RemoveMissing()
        {
            foreach (var cached in _physicalPaths.Where(cached => !Path.Exists(cached.Value)).ToList())
            {
                _physicalPaths.TryRemove(cached.Key, out _);
            }
        }

        public void Clear()
        {
            _physicalPaths.Clear();
        }

        private static string Key(string virtualPath)
        {
            return Path.DirectorySeparatorChar + Path.Join(Path.Split(virtualPath));
        }
    }
}
