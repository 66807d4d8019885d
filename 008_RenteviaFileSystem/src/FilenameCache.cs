/*
 * Keeps a process-wide set of lookups between physical (on-disk) paths and virtual paths, plus a
 * map from physical file names to virtual names. AddPath fills all three maps at once. The two
 * Invalidate methods first find the counterpart path in one path map, then remove entries from
 * both path maps and from the name map. Current creates the shared instance lazily, and Invalidate
 * discards it so the next access starts empty.
 */
using System;
using System.Collections.Generic;

namespace Rentevia.FileSystem {
    internal class FilenameCache {

        private static FilenameCache _current;

        public Dictionary<string, string> PhysicalToVirtualPathMapping = new Dictionary<string, string>();
        public Dictionary<string, string> VirtualToPhysicalPathMapping = new Dictionary<string, string>();
        public Dictionary<string, string> PhysicalToVirtualNameMapping = new Dictionary<string, string>();

        public void AddPath(string physicalPath, string virtualPath) {
            PhysicalToVirtualPathMapping[physicalPath] = virtualPath;
            VirtualToPhysicalPathMapping[virtualPath] = physicalPath;
            // Only the last path segment of each side goes into the name map, so two paths that
            // share a physical file name share one entry, and the later call wins.
            AddName(FileSystemUtils.GetFileName(physicalPath), FileSystemUtils.GetFileName(virtualPath));
        }

        public bool TryGetPhysicalPath(string virtualPath, out string physicalPath) {
            return VirtualToPhysicalPathMapping.TryGetValue(virtualPath, out physicalPath);
        }

        public bool TryGetVirtualPath(string physicalPath, out string virtualPath) {
            return PhysicalToVirtualPathMapping.TryGetValue(physicalPath, out virtualPath);
        }

        public void InvalidatePhysicalPath(string physicalPath, bool recursive = true) {
            string physicalPathValue = null;
            // Nothing is removed when the physical path was never cached; the looked-up virtual
            // path is needed to clear the reverse map.
            if (PhysicalToVirtualPathMapping.TryGetValue(physicalPath, out physicalPathValue)) {
                RemovePath(PhysicalToVirtualPathMapping, physicalPath, recursive);
                RemovePath(VirtualToPhysicalPathMapping, physicalPathValue, recursive);
                // Only the name of the given path itself leaves the name map; names of entries
                // dropped by the recursive prefix match stay.
                RemovePhysicalName(FileSystemUtils.GetFileName(physicalPath));
            }
        }

        public void InvalidateVirtualPath(string virtualPath, bool recursive = true) {
            string physicalPathValue = null;
            if (VirtualToPhysicalPathMapping.TryGetValue(virtualPath, out physicalPathValue)) {
                RemovePath(PhysicalToVirtualPathMapping, physicalPathValue, recursive);
                RemovePath(VirtualToPhysicalPathMapping, virtualPath, recursive);
                RemovePhysicalName(FileSystemUtils.GetFileName(physicalPathValue));
            }
        }

        /// <summary>
        /// With recursive set, every key that begins with path is removed, e.g. removing \Docs\a
        /// also drops \Docs\a\b.txt. Keys are collected first because removing from a Dictionary
        /// while enumerating its Keys throws InvalidOperationException.
        /// </summary>
        private void RemovePath(Dictionary<string, string> pathMapping, string path, bool recursive) {
            if (recursive) {
                List<string> pathsToRemove = new List<string>();
                foreach (string key in pathMapping.Keys) {
                    if (key.StartsWith(path)) {
                        pathsToRemove.Add(key);
                    }
                }
                foreach (string removePath in pathsToRemove) {
                    pathMapping.Remove(removePath);
                }
            } else {
                pathMapping.Remove(path);
            }
        }

        public void AddName(string physicalName, string virtualName) {
            PhysicalToVirtualNameMapping[physicalName] = virtualName;
        }

        public bool TryGetVirtualName(string physicalName, out string virtualName) {
            return PhysicalToVirtualNameMapping.TryGetValue(physicalName, out virtualName);
        }

        public void RemovePhysicalName(string physicalName) {
            string virtualName = null;
            if (PhysicalToVirtualNameMapping.TryGetValue(physicalName, out virtualName)) {
                PhysicalToVirtualNameMapping.Remove(physicalName);
            }
        }

        /// <summary>
        /// Created on first read, and again after Invalidate, so this getter never returns null.
        /// </summary>
        public static FilenameCache Current {
            get {
                if (_current == null) {
                    _current = new FilenameCache();
                }
                return _current;
            }
            set {
                _current = value;
            }
        }

        /// <summary>
        /// The next Current read builds a new empty cache, so all mappings are discarded.
        /// </summary>
        public static void Invalidate() {
            FilenameCache.Current = null;
        }
    }
}
