/*
 * Prepares the entries a directory listing returns, either for the root or for a real directory.
 * The root constructor lists the valid desktop locations as folders under their FolderName,
 * filtered by the mask. The path constructor lists the physical directory, folders first, and
 * looks up the desktop location for that path. GetNextFileInfo then returns entries one at a time,
 * and Dispose releases the enumerators.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Rentevia.Desktop.Locations;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;

namespace Rentevia.FileSystem
{
    public class DirectoryEnumerationContext : CbfsContext
    {
        private readonly string _fileMask;
        private readonly string _path;

        public List<string> FoundNames = new List<string>();

        public bool IsFullMask;
        public IEnumerator<FileSystemEntryInfo> Enumerator;
        public IEnumerator<FileSystemEntryInfo> VirtualEnumerator;

        public bool ProcessedLocationDesktopIni;

        public IDesktopLocation DesktopLocation;
        public readonly string ProcessName;

        public DirectoryEnumerationContext(string mask, string processName)
        {
            _fileMask = mask;
            // "*" and "*.*" both match every name. Example: "*.*" lists every location without a
            // regex test, while "Doc*" keeps only FolderNames that match, ignoring case.
            IsFullMask = mask.Equals("*") || mask.Equals("*.*");

            var fileSystemEntryInfos = new List<FileSystemEntryInfo>();

            var regex = FileSystemUtils.ConvertFileMaskToRegex(mask);
            // Lists the valid locations, shown as folders of the root.
            foreach (var desktopLocation in DesktopLocationManager.Instance.ValidDesktopLocations)
            {
                if (IsFullMask || Regex.IsMatch(desktopLocation.FolderName, regex, RegexOptions.IgnoreCase))
                {
                    FileSystemEntryInfo fileSystemInfo = File.GetFileSystemEntryInfo(desktopLocation.Path);
                    if (fileSystemInfo == null)
                    {
                        Log.FileSystem.Error($"Directory enumeration - could not get info for path {desktopLocation}");
                        // A location whose info cannot be read is logged and left out of the
                        // listing.
                        continue;
                    }
                    fileSystemInfo.FileName = desktopLocation.FolderName;
                    // Listed locations always appear visible and read-only, whatever their flags
                    // on disk.
                    fileSystemInfo.Attributes &= ~FileAttributes.System;    //remove system flag
                    fileSystemInfo.Attributes &= ~FileAttributes.Hidden;    //remove hidden flag
                    fileSystemInfo.Attributes |= FileAttributes.ReadOnly;
                    fileSystemEntryInfos.Add(fileSystemInfo);
                }
            }

            // No path is stored here, so GetPath returns null for a root context.
            Enumerator = fileSystemEntryInfos.GetEnumerator();
            ProcessName = processName;
        }

        public DirectoryEnumerationContext(string path, string mask, string processName)
        {
            _fileMask = mask;
            IsFullMask = mask.Equals("*") || mask.Equals("*.*");
            _path = path;

            // The mask does not filter this listing; it stays available through RegexMask.
            var fileSystemEntryInfos = Directory.GetFileSystemEntryInfos(path, false);

            var pathsFromDir = new List<FileSystemEntryInfo>();
            // Each Where keeps the original order within its group. Example: [a.txt, Sub, b.txt]
            // becomes [Sub, a.txt, b.txt].
            pathsFromDir.AddRange(fileSystemEntryInfos.Where(x => x.Attributes.HasFlag(FileAttributes.Directory)));
            pathsFromDir.AddRange(fileSystemEntryInfos.Where(x => !x.Attributes.HasFlag(FileAttributes.Directory)));

            Enumerator = pathsFromDir.GetEnumerator();
            DesktopLocation = DesktopLocationManager.Instance.GetValidDesktopLocationForPhysicalPath(path);
            ProcessName = processName;
        }

        private string _regexMask;
        /// <summary>
        /// Built from the mask on first read, then cached.
        /// </summary>
        public string RegexMask => _regexMask ?? (_regexMask = FileSystemUtils.ConvertFileMaskToRegex(_fileMask));

        public bool GetNextFileInfo(out FileSystemEntryInfo info)
        {
            info = null;

            // Entries in VirtualEnumerator, once it has been assigned, come out before the regular
            // ones. Returns false with info null only when both enumerators are done.
            if (VirtualEnumerator != null && VirtualEnumerator.MoveNext())
            {
                info = VirtualEnumerator.Current;
                return true;
            }

            if (Enumerator != null && Enumerator.MoveNext())
            {
                info = Enumerator.Current;
                return true;
            }

            return false;
        }

        public string GetPath()
        {
            return _path;
        }

        public void Dispose()
        {
            if (VirtualEnumerator != null)
            {
                VirtualEnumerator.Dispose();
            }

            if (Enumerator != null)
            {
                Enumerator.Dispose();
            }

            DesktopLocation = null;
        }
    }
}
