/*
 * Serves Windows shortcut files to file-browser processes from a persistent cache of their bytes,
 * so sizes and reads for a cached shortcut come from the cache instead of the base filter.
 * OpenFile decides whether a browser's read-only open of a shortcut may go ahead: a shortcut with
 * no cache entry is queued once on a single-threaded task factory, and the open fails with
 * ShortcutNotReadyException. WriteFile stores the content when one write fills a whole shortcut,
 * and ReadFile, GetFileInfo and EnumerateDirectory answer from the cache on a hit. Every lookup
 * builds a CacheKey from two hashes kept current by event handlers, plus the virtual path, the
 * size and the last-write ticks.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Fenvivia.Common;
using Fenvivia.Common.Logging;
using Rentevia.Core;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Net45.Threading;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.IO;
using Fenvivia.Common.IO;
using FileSystemEntryInfo = Fenvivia.Common.IO.FileSystemEntryInfo;

namespace Rentevia.FileSystem.Filter
{
    public class ShortcutFileSystemFilter : FileSystemFilter
    {
        private readonly Volume _volume;

        #region cache

        /// <summary>
        /// Stores shortcut contents as Base64 strings under keys from
        /// CreateCacheKeyForFileSystemEntryInfo; it is persistent and capped at 5,000 entries.
        /// </summary>
        private readonly KeyValueCache<string> _cache = CacheFactory.CreateKeyValueCache<string>(new CacheConfiguration
        {
            Name = "iconcache", 
            Persistent = true,
            MaximumItems = 5_000,
            Sensitive = true
        }, null);

        /// <summary>
        /// Hash of the sorted valid desktop location paths, reassigned by the LocationChanged
        /// handler; it is part of every cache key, so a change in the location set makes earlier
        /// entries unreachable.
        /// </summary>
        private string _cleartextLocationsHash;
        /// <summary>
        /// File names whose processing task is queued or running; only the keys matter. It is keyed
        /// by the raw CBFS file name, not the cache key, so a second open of the same name while it
        /// is queued is refused.
        /// </summary>
        private readonly ConcurrentDictionary<string, bool> _ongoingCbfsTasks = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// Hash of the configured drive letter, also part of every cache key; it is refreshed only
        /// when the volume reports Mounted.
        /// </summary>
        private string _volumeHash;

        #endregion

        /// <summary>
        /// A concurrency level of 1 makes queued shortcut tasks run one at a time.
        /// </summary>
        private readonly TaskFactory _shortcutProcessingTaskFactory =
            new TaskFactory(new LimitedConcurrencyLevelTaskScheduler(1));

        public ShortcutFileSystemFilter(Volume volume)
        {
            _volume = volume;

            // Both hashes are computed before subscribing, so keys built before the first event
            // already include them.
            _cleartextLocationsHash = RecalculateCleartextLocationsHash();
            Desktop.Locations.DesktopLocationManager.Instance.LocationChanged += RecalculateCleartextLocationsHash;

            _volumeHash = RecalculateCurrentVolumeHash();
            _volume.OnVolumeChanged += RecalculateCurrentVolumeHash;
        }

        #region CBFS events

        public override void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode)
        {
            // Only file-browser processes go through shortcut handling; any other process is
            // passed straight to the base filter.
            if (!FileSystemUtils.IsFileBrowserProcessName(processName))
            {
                base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
                return;
            }

            // Read-only means ReadData requested without WriteData; a browser open that can write
            // is never delayed here.
            var readDataOnly = desiredAccess.HasFlag(FileSystemRights.ReadData) && !desiredAccess.HasFlag(FileSystemRights.WriteData);

            if (mode == FileMode.Open && readDataOnly && FileSystemUtils.IsShortcutFile(fileName))
            {
                var virtualPath = GetPath(fileName);
                // Building the key reads the file's current size and write time; if the file
                // cannot be found, FileNotFoundException leaves this method before anything is
                // queued.
                var cacheKey = CreateCacheKeyForVirtualPath(virtualPath);

                // check if the task is already queued/running

                if (_ongoingCbfsTasks.ContainsKey(fileName))
                {
                    // A second open while the name is still queued fails here instead of queuing a
                    // duplicate task.
                    throw new ShortcutAlreadyProcessingException();
                }

                // A cache hit falls through to the base open, and ReadFile then serves the cached
                // bytes.
                if (!_cache.Contains(cacheKey))
                {
                    // task is not yet queued/running and file is not cached yet

                    _ongoingCbfsTasks.TryAdd(fileName, false);
                    // The queued task removes the name from _ongoingCbfsTasks when it runs; after
                    // that, a new open of an uncached shortcut queues again.
                    _shortcutProcessingTaskFactory.StartNew(() =>
                    {
                        // we don't want that the file gets cached under the clearText path => thus, we recreate the cacheKey before starting the task
                        bool ignored;
                        _ongoingCbfsTasks.TryRemove(fileName, out ignored);
                    });

                    // The open fails even though work was queued, so the caller sees
                    // ShortcutNotReadyException rather than the file's content.
                    throw new ShortcutNotReadyException();
                }
            }

            base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
        }

        /// <summary>
        /// A cache hit returns the cached content starting at offset, at most bytesToRead bytes.
        /// </summary>
        public override void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
        {
            byte[] cacheBytes;
            if (FileSystemUtils.IsShortcutFile(fileInfo.FileName) && TryGetCachedShortcut(fileInfo.FileName, out cacheBytes))
            {
                // Clamps the read to the cached length. Example: with 100 cached bytes, offset 80
                // and bytesToRead 50 give available 20 and count 20; offset 120 gives available 0,
                // so bytesRead is 0 and nothing is copied.
                var available = Math.Max(0L, cacheBytes.Length - offset);
                var count = (int)Math.Min(bytesToRead, available);
                if (count > 0)
                {
                    CommonUtils.CopyByteArrayTo(cacheBytes, (int)offset, count, buffer, 0);
                }
                bytesRead = count;
                return;
            }

            base.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
        }

        public override void WriteFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToWrite, ref int bytesWritten)
        {
            // The base write runs first, because caching depends on how many bytes it reports as
            // written.
            base.WriteFile(fileInfo, offset, buffer, bytesToWrite, ref bytesWritten);

            // invalidate cache
            if(FileSystemUtils.IsShortcutFile(fileInfo.FileName) && offset == 0 && bytesToWrite == bytesWritten)
            {
                // Caching needs a write that started at offset 0 and wrote every requested byte,
                // and a file whose size afterwards equals that count, meaning this one write
                // covered the whole file.
                var physicalPath = GetPath(fileInfo);
                var fileInfo2 = Fenvivia.Common.IO.File.GetFileSystemEntryInfo(physicalPath);
                if(fileInfo2 == null)
                {
                    throw new FileNotFoundException();
                }
                // Example: a 300-byte write at offset 0 into a file that is now 300 bytes is
                // cached; if the file is 500 bytes, its tail came from earlier writes and nothing
                // is cached.
                if((fileInfo2.FileSize == bytesWritten))
                {
                    // The key uses the size and write time read after the write, so a later lookup
                    // that sees the same metadata hits this entry.
                    var cacheKey = CreateCacheKeyForFileSystemEntryInfo(physicalPath, fileInfo2);
                    _cache.AddOrUpdate(cacheKey, Convert.ToBase64String(buffer));
                }
            }
        }

        public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime,
            ref DateTime lastWriteTime, ref DateTime changeTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref int hardLinkCount, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            // The base fills in all metadata first; on a cache hit only the size fields are
            // replaced, so they match what ReadFile will return.
            base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref hardLinkCount, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);

            byte[] cacheBytes;
            if (fileExists && FileSystemUtils.IsShortcutFile(fileName) && TryGetCachedShortcut(fileName, out cacheBytes))
            {
                size = cacheBytes.Length;
                allocationSize = size;
            }
        }

        public override void EnumerateDirectory(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, string processName, string mask, bool restart,
            ref bool fileFound, ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime,
            ref DateTime lastWriteTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, restart, ref fileFound, ref fileName, ref shortFileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);

            byte[] cacheBytes;
            // Each entry from the base enumeration that is a cached shortcut gets the cached
            // length; the entry name is joined to the directory's path to build the lookup path.
            if (fileFound && FileSystemUtils.IsShortcutFile(fileName) && TryGetCachedShortcut(Path.Combine(fileInfo.FileName, fileName), out cacheBytes))
            {
                size = cacheBytes.Length;
                allocationSize = size;
            }
        }

        #endregion

        #region Cache

        private string CreateRenteviaVirtualPathForPhysicalPath(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }

            var driveLetter = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter;
            if (path.CaseInsensitiveStartsWith(driveLetter))
            {
                return null;
            }

            try
            {
                var relativeVirtualPath = _volume.GetVirtualPath(path);
                return Path.Combine(driveLetter, relativeVirtualPath);
            }
            catch (Fenvivia.Common.FileNotFoundException)
            {
                return null;
            }
        }

        private byte[] TryGetIconBytesForClearTextPathBesideFilesystemFilter(string physicalPath)
        {
            var desktopLocation = Desktop.Locations.DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(physicalPath);
            using (var file = new Desktop.IO.SecFile(physicalPath, desktopLocation, FileMode.Open, FileSystemRights.Read, FileShare.ReadWriteDelete))
            {
                var length = (int)file.GetEndOfFile();
                var bytes = new byte[length];
                var readBytes = file.ReadFile(0, bytes, length);
                if (readBytes < length)
                {
                    bytes = CommonUtils.CopyByteArrayTo(bytes, 0, readBytes);
                }

                return bytes;
            }
        }

        private CacheKey CreateCacheKeyForPhysicalPath(string physicalPath)
        {
            // Maps the given path with GetPath before the key is built from it.
            var virtualPath = GetPath(physicalPath);
            return CreateCacheKeyForVirtualPath(virtualPath);
        }

        private CacheKey CreateCacheKeyForVirtualPath(string virtualPath)
        {
            // Reads the size and last-write time now; a missing file throws, and
            // TryGetCachedShortcut turns that into a miss.
            var fileInfo = Fenvivia.Common.IO.File.GetFileSystemEntryInfo(virtualPath);
            if (fileInfo == null)
            {
                throw new FileNotFoundException();
            }

            return CreateCacheKeyForFileSystemEntryInfo(virtualPath, fileInfo);
        }

        private CacheKey CreateCacheKeyForFileSystemEntryInfo(string virtualPath, FileSystemEntryInfo fileInfo)
        {
            // A change to the locations, drive letter, path, size or last-write ticks yields a
            // different key, so content stored under the old metadata is not found.
            return CacheKey.From(
                _cleartextLocationsHash,
                _volumeHash,
                virtualPath,
                fileInfo.FileSize,
                fileInfo.LastModified.Ticks
                );
        }

        #endregion

        #region Helper methods

        private static string RecalculateCleartextLocationsHash()
        {
            // Sorting the paths makes the hash independent of the order in which locations are
            // listed.
            return HashUtils.ComputeCacheKey(Desktop.Locations.DesktopLocationManager.Instance.ValidDesktopLocations.Select(x => x.Path).Sorted());
        }

        private static string RecalculateCurrentVolumeHash()
        {
            return HashUtils.ComputeCacheKey(DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter);
        }

        /// <summary>
        /// Every failure, such as a missing file or a value that is not valid Base64, is logged and
        /// reported as a miss, so callers fall back to the base filter.
        /// </summary>
        private bool TryGetCachedShortcut(string path, out byte[] buffer)
        {
            try
            {
                var cacheKey = CreateCacheKeyForPhysicalPath(path);
                string value;
                if (_cache.TryGetValue(cacheKey, out value))
                {
                    buffer = Convert.FromBase64String(value);
                    return true;
                }

                buffer = null;
                return false;
            }
            catch (Exception e)
            {
                Log.FileSystem.Error(e);
                buffer = null;
                return false;
            }
        }

        private void RecalculateCleartextLocationsHash(object sender, Desktop.Locations.LocationChangedEventArgs e)
        {
            _cleartextLocationsHash = RecalculateCleartextLocationsHash();
        }

        private void RecalculateCurrentVolumeHash(object sender, VolumeChangedEventArgs e)
        {
            // Only a change to Mounted refreshes the hash; other states keep the previous value.
            if (e.State == MountState.Mounted)
            {
                _volumeHash = RecalculateCurrentVolumeHash();
            }
        }

        #endregion
    }
}
