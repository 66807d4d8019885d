/*
 * Maps a virtual path, whose first component names a desktop location, to a path on disk. The
 * constructor splits the path through Initialize into a location, a directory part and a filename.
 * PhysicalPath then resolves these on every read. It first tries the whole path with and without
 * Rentevia affixes, and then walks it component by component. The shared PathComponentCache is
 * consulted during that walk and fed with resolved results. GetVirtualPath goes the other way only
 * by dropping a drive prefix.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Rentevia.Core;
using Rentevia.Core.UserManagement;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.UI.WPF;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
	public class SecPath
	{
		private readonly bool _isCaseInsensitiveFilename;
		public IDesktopLocation DesktopLocation;
		public string VirtualPath;
		public string VirtualDirPath;
		public string VirtualFilename;
		private readonly IUserManagementService _userManagementService = BCApp.ServicesHolder.UserManagementService;
		private readonly IEncryptionService _encryptionService = BCApp.ServicesHolder.EncryptionService;

		/// <summary>
		/// The case flag is read only by PhysicalPath, so it can be stored after Initialize has
		/// run.
		/// </summary>
		public SecPath(string relativeVirtualPath, bool isCaseInsensitiveFilename = true)
		{
			this.VirtualPath = relativeVirtualPath;
			this.Initialize(relativeVirtualPath);
			this._isCaseInsensitiveFilename = isCaseInsensitiveFilename;
		}

		public string PhysicalPath
		{
			get
			{
				var fullRootDirPath = Path.Combine(this.DesktopLocation.Path, this.VirtualDirPath);

				string fullPhysicalPath;
				// A filename without the Rentevia extension is tried first with affixes for this
				// location added; here only an existing file counts, while the plain name below
				// may also be a directory.
				if(FilenameHelper.HasRenteviaExtension(this.VirtualFilename) == false)
				{
					var fullPhysicalPathForceBcExtension = Path.Combine(fullRootDirPath, this.VirtualFilename.AddRenteviaAffixes(this.DesktopLocation));
					if(File.Exists(fullPhysicalPathForceBcExtension))
					{
						PathComponentCache.GetInstance().TryAddToComponents(fullPhysicalPathForceBcExtension, this.VirtualPath);
						return fullPhysicalPathForceBcExtension;
					}
				}

				fullPhysicalPath = Path.Combine(fullRootDirPath, this.VirtualFilename);
				if(Path.Exists(fullPhysicalPath))
				{
					PathComponentCache.GetInstance().TryAddToComponents(fullPhysicalPath, this.VirtualPath);
					return fullPhysicalPath;
				}

				// In high performance mode the unverified plain path is returned, which skips the
				// component walk and any directory scans.
				if(DefaultRenteviaSettings.Instance.VolumeSettings.IsHighPerformanceModeEnabled == true)
				{
					return fullPhysicalPath;
				}

				var testPath = this.DesktopLocation.Path;
				// Cache keys are virtual paths that start with the separator plus the location's
				// folder name and grow by each matched virtual component.
				var currentVirtualPath = Path.DirectorySeparatorChar + this.DesktopLocation.FolderName;

				var relativeComponents = this.VirtualDirPath.Length == 0
					                         ? new List<string>()
					                         : new List<string>(Path.Split(this.VirtualDirPath));

				relativeComponents.Add(this.VirtualFilename);

				// The walk ends at the first empty component, such as the empty filename of a
				// one-component path, and returns what has been resolved so far.
				for(var i = 0; i < relativeComponents.Count && !string.IsNullOrEmpty(relativeComponents[i]); i++)
				{
					if(Path.Exists(testPath) == false)
					{
						// Once an ancestor is missing, nothing deeper can match, so the location
						// root joined with all components is returned, including any component
						// already replaced from the cache.
						return Path.Combine(this.DesktopLocation.Path, Path.Combine(relativeComponents));
					}

					// try cached entry first
					string filename;
					// A cached physical name for this virtual prefix is used before any disk
					// probe, and only its last segment is appended.
					if(PathComponentCache.GetInstance().TryGetCachedFilename(Path.Combine(currentVirtualPath, relativeComponents[i]), out filename))
					{
						filename = Path.GetFileName(filename);

						testPath = Path.Combine(testPath, filename);
						currentVirtualPath = Path.Combine(currentVirtualPath, relativeComponents[i]);
						continue;
					}

					// try with Rentevia affixes first
					if(FilenameHelper.HasRenteviaExtension(relativeComponents[i]) == false)
					{
						var filePathWithForcedBcAffixes = Path.Combine(testPath, relativeComponents[i].AddRenteviaAffixes(this.DesktopLocation));
						if(Path.Exists(filePathWithForcedBcAffixes))
						{
							testPath = filePathWithForcedBcAffixes;
							currentVirtualPath = Path.Combine(currentVirtualPath, relativeComponents[i]);
							continue;
						}
					}

					var bcPath = Path.Combine(testPath, relativeComponents[i]);
					if(Path.Exists(bcPath))
					{
						testPath = bcPath;
						currentVirtualPath = Path.Combine(currentVirtualPath, relativeComponents[i]);
					}
					else if((this._isCaseInsensitiveFilename == true) || (i + 1 != relativeComponents.Count)) // [Mac] case-insensitive file system
					{
						var isFound = false;

						// We only ever rely on getting a file system entry being returned in the directory itself
						// for the very last component of the path relwVirtualPath.

						var filesystemEntryInfosInDir = Fenvivia.Common.IO.Directory.GetFileSystemEntryInfos(testPath, false);

						// When at least two components still follow this one, only directories are
						// kept; for example, with components [a, b, c], a is matched against
						// directories and b against all entries.
						if(i + 2 < relativeComponents.Count)
						{
							filesystemEntryInfosInDir =
								filesystemEntryInfosInDir.Where(itemInfo => itemInfo.IsDirectory).ToArray();
						}

						var entriesInFolder = new List<FileSystemEntryInfo>();
						entriesInFolder.AddRange(filesystemEntryInfosInDir.Where(itemInfo => itemInfo.IsDirectory));
						entriesInFolder.AddRange(filesystemEntryInfosInDir.Where(itemInfo => !itemInfo.IsDirectory));

						var currentVirtualDirPath = currentVirtualPath;

						// An entry whose name matches ignoring case stops the loop; a non-empty
						// cached name for the matched virtual path replaces both the physical name
						// and the component itself.
						Parallel.ForEach(entriesInFolder, (itemInfo, loopState) =>
							{
								if(string.Equals(itemInfo.FileName, relativeComponents[i], StringComparison.OrdinalIgnoreCase) ==
								   false)
								{
									// if file or directory doesn't match, skip item
									return;
								}

								var parentPath = Path.Combine(currentVirtualDirPath, itemInfo.FileName);

								if(PathComponentCache.GetInstance().TryGetCachedFilename(parentPath, out var journalFilename))
								{
									// update component (if valid), for preserving (real) file extension (mac)
									var isCachedEntryOk = string.IsNullOrEmpty(Path.GetFileName(journalFilename)) ==
									                      false;
									if(isCachedEntryOk == true)
									{
										relativeComponents[i] = Path.GetFileName(journalFilename);
										filename            = relativeComponents[i];
										isFound             = true;
										loopState.Stop();
										return;
									}
								}

								// matching entry of the physical folder
								filename = itemInfo.FileName;
								isFound  = true;
								loopState.Stop();
							}
						);

						// now combine all matching relative filesystem entries
						// normalize current virtual path
						if(isFound == false)
						{
							var trailingRelativeComponents = new string[relativeComponents.Count - i];
							relativeComponents.CopyTo(i, trailingRelativeComponents, 0, trailingRelativeComponents.Length);
							var relativePath = Path.Join(trailingRelativeComponents, 0, 0);
							var result       = Path.Combine(testPath, relativePath);

							PathComponentCache.GetInstance().TryAddToComponents(result, this.VirtualPath);

							return result;
						}
						testPath            = Path.Combine(testPath, filename);
						currentVirtualPath  = Path.Combine(currentVirtualPath, relativeComponents[i]);
					}
					else
					{
						// case-sensitive: a last component without an exact match is taken as given
						testPath = bcPath;
					}
				}
				return testPath;
			}
		}

		/// <summary>
		/// Each access runs the full resolution again, including its disk probes.
		/// </summary>
		public string PhysicalFilename => Path.GetFileName(this.PhysicalPath);

		/// <summary>
		/// Calling this again changes the location and the split parts, but not VirtualPath, which
		/// PhysicalPath passes to the cache.
		/// </summary>
		public void Initialize(string filename)
		{
			// strip leading '/'
			if(filename.StartsWith(FileStructureHelper.DossierRootPath))
			{
				// A single character is removed, whatever the length of the dossier root path.
				filename = filename.Substring(1);
			}
			var components = Path.Split(filename);

			// use first component to determine drive
			this.DesktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(components[0]);

			switch(components.Length)
			{
				case 1:
					this.VirtualDirPath = string.Empty;
					this.VirtualFilename = string.Empty;
					break;
				case 2:
					this.VirtualDirPath = string.Empty;
					this.VirtualFilename = components[1];
					break;
				case 3:
					this.VirtualDirPath = components[1];
					this.VirtualFilename = components[2];
					break;
				// With four or more components the last one is the filename, and the directory
				// part is joined from the components from index 1 up to the second to last; for
				// example, loc/a/b/f gives the directory a/b and the file f.
				default:
					this.VirtualDirPath = Path.Join(components, 1, components.Length - 2);
					this.VirtualFilename = components[components.Length - 1];
					break;
			}
		}

		public static string GetVirtualPath(string physicalPath)
		{
			// This only makes sense on Windows where the physical path begins with the drive letter
			// followed by ':' and the path to the user's home directory. E.g. "C:\Users\Developer\TestFolder"
			if(physicalPath.Length > 1)
			{
				// For example, "D:\Data" becomes "\Data"; a path without a drive letter, or one of
				// a single character, is returned unchanged.
				if(physicalPath[1] == ':')
				{
					return physicalPath.Substring(2);
				}
			}
			return physicalPath; // This assumes the no desktop location customizations are applied.
		}
	}
}
