/*
 * Lists directory entries for a single enumeration pass. The mask-only constructor gathers
 * matching root folders from the volume settings, plus matching subdirectories of a "rentevia"
 * folder under local application data. The path-and-mask constructor lists the cached contents of
 * one path. GetNextFileInfo hands out entries one at a time, drive entries first and then path
 * contents, until it returns false. Dispose releases whichever enumerators are still held.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Rentevia.Common.IO;
using Rentevia.Core.Settings;
using System.Collections;
using Alphaleonis.Win32.Filesystem;

namespace Rentevia.FileSystem
{
    public class DirectoryEnumerationContext
    {
        public List<String> FoundNames = new List<String>();
        private String _maskOriginal;
        private String _maskRegex;
        public bool IsFullMask;
        private String _path;
        private IEnumerator<FileSystemEntryInfo> _fileInfosEnumerator;
        private IEnumerator<FileSystemEntryInfo> _driveInfosEnumerator;

        public DirectoryEnumerationContext(FileOperations fileOps, String mask)
        {
            _maskOriginal = mask;
            // The comparison is exact, so only "*" or "*.*" count as a full mask, and the regex
            // checks below are then skipped; a null mask throws here.
            IsFullMask = mask.Equals(@"*") || mask.Equals(@"*.*");

            var driveInfos = new List<FileSystemEntryInfo>();
            var maskRegex = FileSystemUtils.ConvertFileMaskToRegex(mask);
            //find direvtories on Root
            foreach (var rootFolder in fileOps.Volume.RootFolderSettings.RootFolders.Where(e => e.Enabled && FileCache.Current.DirectoryExists(e.Path)))
            {
                //check for directories
                if (IsFullMask || Regex.IsMatch(rootFolder.FolderName, maskRegex, RegexOptions.IgnoreCase))
                {

                    var driveInfo = FileCache.Current.GetFileSystemEntryInfo(rootFolder.Path);
                    //if its a drive, try to fill it with drive informations
                    if (String.IsNullOrWhiteSpace(driveInfo.FileName))
                    {

                        // A blank FileName marks a drive root, so it gets a name from
                        // IOUtils.GetFolderNameForDrive.
                        driveInfo.Win32FindData.cFileName = IOUtils.GetFolderNameForDrive(rootFolder.Path);
                        // Clearing the System and Hidden bits here and on the next line leaves
                        // every other attribute bit as it was.
                        driveInfo.Win32FindData.dwFileAttributes = driveInfo.Win32FindData.dwFileAttributes & ~FileAttributes.System;
                        driveInfo.Win32FindData.dwFileAttributes = driveInfo.Win32FindData.dwFileAttributes & ~FileAttributes.Hidden;
                    }
                    driveInfos.Add(driveInfo);
                }
            }

            //check for overflow and "rentevia" directory
            var localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
            var localAppOverflowFolder = IOUtils.Combine(localAppData, "rentevia");

            var localAppOverflowDirectoryInfo = new DirectoryInfo(localAppOverflowFolder);
            // Only the immediate subdirectories are taken, and each one's own entry info is added
            // rather than an entry from FileCache.
            foreach (var e in localAppOverflowDirectoryInfo.GetDirectories())
            {
                //check for directories
                if (IsFullMask || Regex.IsMatch(e.Name, maskRegex, RegexOptions.IgnoreCase))
                {
                    driveInfos.Add(e.SystemInfo);
                }
            }

            // This instance sets no file enumerator, so GetNextFileInfo returns only these
            // entries.
            _driveInfosEnumerator = driveInfos.GetEnumerator();
        }

        public DirectoryEnumerationContext(FileOperations fileOps, String path, String mask)
        {
            FoundNames = new List<String>();
            _path = path;
            _maskOriginal = mask;
            IsFullMask = mask.Equals(@"*") || mask.Equals(@"*.*");

           var allItems = FileCache.Current.GetFileSystemEntryInfos(path);
            
           var fileInfos = new List<FileSystemEntryInfo>();
           fileInfos.AddRange(allItems.Where(e => e.IsFile));
           // Files are added before directories, so GetNextFileInfo returns all files first and
           // then all directories.
           fileInfos.AddRange(allItems.Where(e => e.IsDirectory));

            _fileInfosEnumerator = fileInfos.GetEnumerator();

            // This is true when the path equals any configured root folder, enabled or not.
            if (fileOps.Volume.RootFolderSettings.RootFolders.Any(e => FileSystemUtils.IsPathEqual(e.Path, path)))
            {
                var driveInfos = new List<FileSystemEntryInfo>();                
                var manualPackagePath = IOUtils.Combine(path, "manual.pdf");
                Tutorial.MarkDriveOpenedAsDone();
                _driveInfosEnumerator = driveInfos.GetEnumerator();
            }
        }

        public String RegexMask
        {
            get
            {
                // The mask is converted on the first read and cached, so later reads reuse the
                // same pattern.
                return _maskRegex ?? (_maskRegex = FileSystemUtils.ConvertFileMaskToRegex(_maskOriginal));
            }
        }

        /// <summary>
        /// Each call advances the drive enumerator while it has entries, then the file enumerator.
        /// An exhausted enumerator is disposed and nulled so later calls skip it. When both are
        /// gone, info is null and the result is false.
        /// </summary>
        public bool GetNextFileInfo(out FileSystemEntryInfo info)
        {
            info = null;
            if(_driveInfosEnumerator != null)
            {
                if(_driveInfosEnumerator.MoveNext())
                {
                    info = _driveInfosEnumerator.Current;
                    return true;                    
                }
                _driveInfosEnumerator.Dispose();
                _driveInfosEnumerator = null;
            }

            if(_fileInfosEnumerator != null)
            {
                if(_fileInfosEnumerator.MoveNext())
                {
                    info = _fileInfosEnumerator.Current;
                    return true;                
                }
                _fileInfosEnumerator.Dispose();
                _fileInfosEnumerator = null;
            }
            
            return false;
        }

        /// <summary>
        /// Only enumerators not yet drained and nulled by GetNextFileInfo are disposed here.
        /// </summary>
        public void Dispose()
        {
            if (_driveInfosEnumerator != null)
            {
                _driveInfosEnumerator.Dispose();
            }
            if (_fileInfosEnumerator != null)
            {
                _fileInfosEnumerator.Dispose();
            }
        }
    }
}
