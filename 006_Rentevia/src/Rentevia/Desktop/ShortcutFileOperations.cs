/*
 * Extends FileOperations so that file-browser processes see shortcut files through cached
 * contents. The bytes are stored base64 in a key-value cache, keyed by a CacheKey built from an
 * etag of the valid desktop location names, the physical path, the size and the last-modified
 * time; a changed file or location set therefore yields a different key. OpenFile fills the cache,
 * either directly from disk or by queuing downloadShortcut and failing the open until an entry
 * exists. WriteFile caches complete single writes, and ReadFile, GetFileInfo and
 * EnumerateDirectory serve cached bytes and sizes when an entry matches.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Core.IO;
using Rentevia.Desktop.Exceptions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Rentevia.FileSystem.Operations;
using CBFS_Connect;
using Fenvivia.Common;
using Fenvivia.Common.Cache;
using Fenvivia.Common.Cryptography;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Fenvivia.Common.Net45.Threading;

namespace Rentevia.Desktop
{
	public partial class ShortcutFileOperations : FileOperations
	{
		/// <summary>
		/// Holds base64-encoded file contents; configured as persistent and sensitive, with at most
		/// 5000 items.
		/// </summary>
		private readonly KeyValueCache<string> m_cloudFileCache;
		/// <summary>
		/// True when EnvironmentUtils.BelowTen is false; this selects the queued-download path in
		/// OpenFile.
		/// </summary>
		private readonly bool m_needsOpenWorkaround;
		/// <summary>
		/// Keys are virtual file names with a queued download; their presence blocks a second queue
		/// for the same name.
		/// </summary>
		private readonly ConcurrentDictionary<string, bool> m_runningDownloads;
		/// <summary>
		/// The scheduler's concurrency level of 1 makes queued downloads run one at a time.
		/// </summary>
		private readonly TaskFactory m_taskFactory;
		/// <summary>
		/// Part of every cache key; onLocationChanged recomputes it, so entries created under
		/// another location set no longer match.
		/// </summary>
		private string m_eTag;

		protected ShortcutFileOperations(Rentevia.FileSystem.Volume volume, RenteviaCore core, IFileSystemDelegate fsDelegate)
			: base(volume, core, fsDelegate)
		{
			m_needsOpenWorkaround = !(EnvironmentUtils.BelowTen);

			m_cloudFileCache = CacheFactory.CreateKeyValueCache<string>(new CacheConfiguration
			{
				Name = "CloudFileCache",
				Persistent = true,
				MaximumItems = 5000,
				Sensitive = true,
			}, null);

			m_runningDownloads = new ConcurrentDictionary<string, bool>();
			m_taskFactory = new TaskFactory(new LimitedConcurrencyLevelTaskScheduler(1));

			m_eTag = calculateETag();

			DesktopLocationManager.Instance.LocationChanged += this.onLocationChanged;
		}

		public override void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode)
		{
			var isFileBrowser = FileSystemUtils.IsFileBrowserProcessName(processName);
			if (!isFileBrowser)
			{
				base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
				return;
			}

			// For example, desiredAccess of ReadData|Synchronize gives readFlag true and writeFlag
			// false, so readOnly is true.
			var readFlag = ((int)desiredAccess & (int)FileSystemRights.ReadData) == (int)FileSystemRights.ReadData;
			var writeFlag = ((int)desiredAccess & (int)FileSystemRights.WriteData) == (int)FileSystemRights.WriteData;
			var readOnly = readFlag && !writeFlag;

			var shouldOpenShortcut = mode == FileMode.Open && readOnly && FileSystemUtils.IsShortcutFile(fileName);

			if (shouldOpenShortcut)
			{
				var path = GetPath(fileName, true, true);
				// getCacheKey throws FileNotFoundException when the physical entry is missing, and
				// that exception leaves OpenFile.
				var cacheKey = getCacheKey(path);

				if (!m_needsOpenWorkaround)
				{
					var location = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
					// Without the workaround, content is read synchronously, only for locations
					// whose provider is GoogleDriveFileStreamProviderLoader, and only when not yet
					// cached.
					if (location?.Provider is GoogleDriveFileStreamProviderLoader && !(m_cloudFileCache.Contains(cacheKey)))
					{
						var data = this.readShortcutFile(path);
						m_cloudFileCache.AddOrUpdate(cacheKey, Convert.ToBase64String(data));
					}

					base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
					return;
				}

				// Keyed by the virtual fileName, while the cache is keyed by the physical path.
				if (m_runningDownloads.ContainsKey(fileName))
				{
					throw new ShortcutAlreadyProcessingException();
				}

				if (!m_cloudFileCache.Contains(cacheKey))
				{
					// The name is marked before queuing so that later opens hit the check above.
					// The throw makes this open fail; once the cache holds the entry, later opens
					// fall through to the base call.
					m_runningDownloads.TryAdd(fileName, false);
					m_taskFactory.StartNew(() => downloadShortcut(path, cacheKey, fileName));
					throw new ShortcutNotReadyException();
				}
			}

			base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
		}

		public override void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
		{
			byte[] cachedData;
			// The cached content is copied starting at offset, at most bytesToRead bytes.
			if (FileSystemUtils.IsShortcutFile(fileInfo.FileName) && getCachedData(fileInfo.FileName, out cachedData))
			{
				// Return cached contents for shortcut files

				var count = (int)Math.Max(0, Math.Min(bytesToRead, cachedData.Length - offset));
				if (count > 0)
				{
					CommonUtils.CopyByteArrayTo(cachedData, (int)offset, count, buffer, 0);
				}
				bytesRead = count;
			}
			else
			{
				base.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
			}
		}

		public override void WriteFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToWrite, ref int bytesWritten)
		{
			base.WriteFile(fileInfo, offset, buffer, bytesToWrite, ref bytesWritten);

			// Caches only when one write starting at offset 0 wrote everything and, below, the
			// file size equals the bytes written, meaning the whole file came in a single call.
			if (FileSystemUtils.IsShortcutFile(fileInfo.FileName) && offset == 0 && bytesToWrite == bytesWritten)
			{
				var path = GetPath(fileInfo, true);
				var fileInfoEntry = Fenvivia.Common.IO.File.GetFileSystemEntryInfo(path);
				if (fileInfoEntry == null)
				{
					throw new FileNotFoundException();
				}

				if (fileInfoEntry.FileSize == bytesWritten)
				{
					// The key is computed after the write, so it uses the new size and
					// modification time.
					var cacheKey = getCacheKey(path, fileInfoEntry);
					m_cloudFileCache.AddOrUpdate(cacheKey, Convert.ToBase64String(buffer));
				}
			}
		}

		public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime, ref long endOfFile, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref uint numberOfLinks, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
		{
			base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes, ref numberOfLinks, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);

			byte[] cachedData;
			// Reports the cached length as the size, so it matches what ReadFile returns.
			if (fileExists && FileSystemUtils.IsShortcutFile(fileName) && getCachedData(fileName, out cachedData))
			{
				endOfFile = cachedData.Length;
				allocationSize = endOfFile;
			}
		}

		public override void EnumerateDirectory(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBDirectoryEnumerationInfo enumerationInfo, string processName, string mask, int index, bool restart, ref bool fileFound, ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long endOfFile, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState)
		{
			base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, index, restart, ref fileFound, ref fileName, ref shortFileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);

			byte[] cachedData;
			// Builds the entry's virtual path from the directory name plus the entry name.
			if (fileFound && FileSystemUtils.IsShortcutFile(fileName) && getCachedData(Fenvivia.Common.IO.Path.Combine(fileInfo.FileName, fileName), out cachedData))
			{
				endOfFile = cachedData.Length;
				allocationSize = endOfFile;
			}
		}

		[CanBeNull]
		private string getDownloadUrlFromShortcut([CanBeNull] string s)
		{
			if (string.IsNullOrEmpty(s))
			{
				return null;
			}

			var driveLetter = DefaultRenteviaSettings.Instance.VolumeSettings.DriveLetter;
			if (s.CaseInsensitiveStartsWith(driveLetter))
			{
				return null;
			}

			try
			{
				var path = this.Volume.GetVirtualPath(s);
				return Fenvivia.Common.IO.Path.Combine(driveLetter, path);
			}
			catch (FileNotFoundException)
			{
				return null;
			}
		}

		private byte[] readShortcutFile(string path)
		{
			// Workaround: Read all file content manually...
			using (var file = new SecFile(path, FileMode.Open, FileSystemRights.Read | FileSystemRights.Synchronize, FileShare.Read | FileShare.Write | FileShare.Delete, Core))
			{
				var fileSize = file.GetEndOfFile();
				var buffer = new byte[fileSize];
				var length = file.ReadFile(0, buffer, (int)fileSize);
				// Example: an end-of-file of 2048 with 1500 bytes read trims the buffer to 1500.
				if (length < fileSize)
				{
					buffer = CommonUtils.CopyByteArrayTo(buffer, 0, length);
				}

				return buffer;
			}
		}

		[NotNull]
		private CacheKey getCacheKeyFromVirtualPath(string path)
		{
			var physicalPath = GetPath(path, true, true);
			var cacheKey = getCacheKey(physicalPath);
			return cacheKey;
		}

		[NotNull]
		private CacheKey getCacheKey(string path)
		{
			var fileInfo = Fenvivia.Common.IO.File.GetFileSystemEntryInfo(path);
			if (fileInfo == null)
			{
				throw new FileNotFoundException();
			}

			var cacheKey = this.getCacheKey(path, fileInfo);
			return cacheKey;
		}

		[NotNull]
		private CacheKey getCacheKey(string path, Fenvivia.Common.IO.FileSystemEntryInfo fileInfo)
		{
			var cacheKey = CacheKey.From(m_eTag, path, fileInfo.FileSize, fileInfo.LastModified);
			return cacheKey;
		}

		[NotNull]
		private static string calculateETag()
		{
			// Hashes the names of the currently valid desktop locations.
			var hash = HashUtils.ComputeCacheKey(DesktopLocationManager.Instance.ValidDesktopLocations.Select(f => f.Name));
			return hash;
		}

		private bool getCachedData(string path, out byte[] data)
		{
			// Any exception, including a missing file, is logged and reported as false, so callers
			// fall back to the base behavior.
			try
			{
				var cacheKey = this.getCacheKeyFromVirtualPath(path);
				string b64Data;
				var succeed = m_cloudFileCache.TryGetValue(cacheKey, out b64Data);
				if (succeed)
				{
					data = Convert.FromBase64String(b64Data);
					return true;
				}

				data = null;
				return false;
			}
			catch (Exception e)
			{
				Log.FileSystem.Error(e);
				data = null;
				return false;
			}
		}

		private void onLocationChanged(object sender, LocationChangedEventArgs e)
		{
			m_eTag = calculateETag();
		}
	}
}
