/*
 * Serves a read-only desktop.ini from memory for top-level locations and adds local entries to one
 * virtual folder, passing everything else on to ShortcutFileOperations. Each callback first asks
 * whether the path is a desktop.ini directly under a location and whether that location's provider
 * returns content. If both hold, the answer comes from those bytes; otherwise the base class
 * handles the call. GetVirtualFileContent supplies the bytes and GetVirtualFileInfo wraps them in
 * fixed metadata. Directory enumeration calls the base first, then replaces or appends the
 * desktop.ini entry, and for the virtual folder path loads entries from a folder under the user
 * profile before calling the base again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rentevia.Core;
using Rentevia.Core.Annotations;
using Rentevia.Desktop.Extensions;
using Rentevia.Desktop.IO;
using Rentevia.Desktop.Locations;
using Rentevia.FileSystem;
using Fenvivia.Common;
using Fenvivia.Common.Analytics;
using Fenvivia.Common.IO;
using FileAttributes = Fenvivia.Common.IO.FileAttributes;
using IOException = Fenvivia.Common.IO.IOException;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop
{
    public class VirtualFileOperations : ShortcutFileOperations
    {
        public VirtualFileOperations(Volume volume, RenteviaCore core, IFileSystemDelegate fsDelegate)
            : base(volume, core, fsDelegate)
        {

        }

        #region OpenHandle

        /// <summary>
        /// See <see cref="FileOperations.OpenHandle(string, string, FileSystemRights, FileFlags, FileAttributes, FileShare, FileMode)"/>.
        /// </summary>
        public override void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFS_Connect.CBFileInfo fileInfo, CBFS_Connect.CBHandleInfo handleInfo, FileMode mode)
        {
            // Both tests are needed: a desktop.ini path whose provider returns null content is
            // treated as an ordinary file and goes to the base. A virtual open never reaches the
            // base, so no handle state is created for it there.
            if (IsVirtualFile(fileName) && GetVirtualFileContent(fileName) != null)
            {
                // avoid any changes to virtual file
                if ((desiredAccess & FileSystemRights.DeleteFile) == FileSystemRights.DeleteFile ||
                    flags.HasFlag(FileFlags.FileFlagDeleteOnClose))
                {
                    // Delete access or delete-on-close is refused; any other open of the virtual
                    // file returns without touching the underlying storage.
                    throw new UnauthorizedAccessException();
                }
            }
            else
            {
                base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
            }
        }

        /// <summary>
        /// See <see cref="FileOperations.Cleanup"/>.
        /// </summary>
        public override void CleanupFile(CBFS_Connect.CBFileInfo fileInfo, CBFS_Connect.CBHandleInfo handleInfo)
        {
            // This is the same test as in OpenFile, so handles opened virtually skip base cleanup,
            // since the base never opened them.
            if (IsVirtualFile(fileInfo) && GetVirtualFileContent(fileInfo.FileName) != null)
            {
                // virtual file
                // nothing to do 
            }
            else
            {
                base.CleanupFile(fileInfo, handleInfo);
            }
        }

        /// <summary>
        /// See <see cref="FileOperations.CloseHandle"/>.
        /// </summary>
        public override void CloseFile(CBFS_Connect.CBFileInfo fileInfo, CBFS_Connect.CBHandleInfo handleInfo)
        {
            // This mirrors CleanupFile: a handle the base never opened is not closed by it.
            if (IsVirtualFile(fileInfo) && GetVirtualFileContent(fileInfo.FileName) != null)
            {
                // virtual file
                // nothing to do 
            }
            else
            {
                base.CloseFile(fileInfo, handleInfo);
            }
        }

        #endregion

        #region file

        public override void ReadFile(CBFS_Connect.CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
        {
            if (IsVirtualFile(fileInfo.FileName))
            {
                var virtualFileContent = GetVirtualFileContent(fileInfo.FileName);
                // Reads come from the in-memory bytes, with count = min(bytesToRead, length −
                // offset) clamped at zero. For example, 100 bytes at offset 80 with 50 requested
                // gives 20, and offset 120 gives 0.
                if (virtualFileContent != null)
                {
                    // virtual file
                    var count = (int)Math.Max(0, Math.Min(bytesToRead, virtualFileContent.Length - offset));
                    if (count > 0)
                    {
                        // The int cast of offset is only reached when count > 0, which means
                        // offset is below the array length.
                        CommonUtils.CopyByteArrayTo(virtualFileContent, (int)offset, count, buffer, 0);
                    }
                    // When offset is at or past the end, this reports 0 bytes and copies nothing.
                    bytesRead = count;
                    return;
                }
            }

            // Paths that are not desktop.ini, or whose location supplies no content, are read from
            // real storage.
            base.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
        }

        #endregion

        #region FileInfos

        /// <summary>
        /// Returns information for a file or directory which lives outside of the top level folder.
        /// This is necessary for files like desktop.ini which allow (some) informations to be stored outside. 
        /// Necessary only for top level objects.
        /// </summary>
        public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref DateTime changeTime, ref long endOfFile, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref uint numberOfLinks, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            if (IsVirtualFile(fileName))
            {
                // The virtual entry reports one link and the fixed desktop.ini name. changeTime,
                // shortFileName, isEncrypted and onDemandState keep the values the caller passed
                // in.
                var info = GetVirtualFileInfo(fileName);
                if (info != null)
                {
                    fileExists = true;
                    numberOfLinks = 1;
                    realFileName = info.FileName;
                    CopyInfoToParameters(info, ref fileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes);
                    return;
                }
            }

            base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref endOfFile,
                ref allocationSize, ref fileId, ref fileAttributes, ref numberOfLinks, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);
        }

        #endregion

        #region DirectoryEnumeration

        /// <summary>
        /// Enumerates the content of a directory specified by a valid <paramref name="fileInfo"/> and <paramref name="handleInfo"/>.
        /// </summary>
        public override void EnumerateDirectory(CBFS_Connect.CBFileInfo fileInfo, CBFS_Connect.CBHandleInfo handleInfo, CBFS_Connect.CBDirectoryEnumerationInfo enumerationInfo, string processName, string mask, int index, bool restart, ref bool fileFound, ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long endOfFile, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            // The base runs first, and its result decides which case applies below: an entry it
            // returned can be replaced, or, once it has no more entries, the virtual file can be
            // appended.
            base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, index, restart, ref fileFound, ref fileName, ref shortFileName,
                ref creationTime, ref lastAccessTime, ref lastWriteTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);

            // The context comes from the enumeration's UserContext and keeps flags and the
            // enumerator from one call to the next in the same enumeration.
            var directoryEnumerationContext = (DirectoryEnumerationContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext);

            // top level location
            if (Path.Split(fileInfo.FileName).Length == 1)
            {
                // move virtual "desktop.ini" to end of file system
                if ((fileFound && IOUtils.IsDesktopIniFilename(fileName)) ||
                    (!fileFound && !directoryEnumerationContext.ProcessedLocationDesktopIni &&
                     (directoryEnumerationContext.IsFullMask ||
                      System.Text.RegularExpressions.Regex.IsMatch(Constants.NameDesktopIniFile, directoryEnumerationContext.RegexMask, System.Text.RegularExpressions.RegexOptions.IgnoreCase))))
                {
                    // When the base returns a real desktop.ini, its values are replaced by the
                    // virtual one. When the base has run out of entries, the virtual file is added
                    // as one extra last entry if it matches the mask. The flag keeps it from being listed twice.
                    var info = GetVirtualFileInfo(fileInfo.FileName);
                    // If the location supplies no content, a real desktop.ini returned by the base
                    // stays unchanged, and no extra entry is added after the last one.
                    if (info != null)
                    {
                        fileFound = true;
                        // This passes fileInfo.FileName, the directory path, so the content is
                        // looked up for that location rather than for a file path.
                        CopyInfoToParameters(info, ref fileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes);
                        directoryEnumerationContext.ProcessedLocationDesktopIni = true;
                    }
                }
            }

            // This runs for the virtual folder only after the base reports no entry and before an
            // enumerator has been set, so the list is built at most once per successful
            // enumeration.
            if (!fileFound &&
                fileInfo.FileName == DesktopLocationManager.VirtualFolderPath &&
                directoryEnumerationContext.VirtualEnumerator == null)
            {
                // If the local folder does not exist, the exception is swallowed and
                // VirtualEnumerator stays null, so fileFound remains false and a later call tries
                // again.
                try
                {
                    var virtualFiles = new List<FileSystemEntryInfo>();

                    // add local Rentevia folder
                    var localPath = Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.UserProfile), DesktopLocationProvider.LocalAppDataFolderName);
                    var localFiles = Directory.GetFileSystemEntryInfos(localPath, false);

                    // add to virtual
                    foreach (var localFile in localFiles)
                    {
                        // only matching files in root
                        if (directoryEnumerationContext.IsFullMask ||
                            System.Text.RegularExpressions.Regex.IsMatch(localFile.FileName, directoryEnumerationContext.RegexMask, System.Text.RegularExpressions.RegexOptions.IgnoreCase))
                        {
                            // hide empty long names and settings file
                            if (IOUtils.IsHiddenFilename(localFile.FileName))
                            {
                                // Matching names that IOUtils treats as hidden get the Hidden bit;
                                // their other attributes are kept.
                                localFile.Attributes |= FileAttributes.Hidden;
                            }

                            virtualFiles.Add(localFile);
                        }
                    }

                    // The base is called again below on the same context, which now holds these
                    // entries.
                    directoryEnumerationContext.VirtualEnumerator = virtualFiles.GetEnumerator();
                    // This is set to false before the second base call so that call is not flagged
                    // as a restart.
                    restart = false;

                    base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, index, restart, ref fileFound, ref fileName, ref shortFileName,
                        ref creationTime, ref lastAccessTime, ref lastWriteTime, ref endOfFile, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);
                }
                catch (DirectoryNotFoundException)
                {
                }
            }
        }

        /// <summary>
        /// Both endOfFile and allocationSize get the exact content length, with no rounding to
        /// allocation units.
        /// </summary>
        private void CopyInfoToParameters(FileSystemEntryInfo info, ref string fileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long endOfFile, ref long allocationSize, ref long fileId, ref uint fileAttributes)
        {
            fileId = 0; // prevent generation, is done later 
            fileName = info.FileName;
            fileAttributes = (uint)info.Attributes;
            creationTime = info.Created;
            lastAccessTime = info.LastAccessed;
            lastWriteTime = info.LastModified;
            var size = info.FileSize;
            endOfFile = size;
            allocationSize = size;
        }

        #endregion

        #region utils

        /// <summary>
        /// A null fileInfo is never virtual.
        /// </summary>
        private bool IsVirtualFile([CanBeNull] CBFS_Connect.CBFileInfo fileInfo)
        {
            return fileInfo != null && IsVirtualFile(fileInfo.FileName);
        }

        private bool IsVirtualFile([NotNull] string path)
        {
            // only top folder

            var parts = Path.Split(path);
            // A path counts only when it splits into exactly two parts, a location and a
            // desktop.ini name. A desktop.ini one folder deeper gives three parts and is handled
            // as an ordinary file.
            return parts.Length == 2 && IOUtils.IsDesktopIniFilename(parts[1]);
        }

        [CanBeNull]
        private FileSystemEntryInfo GetVirtualFileInfo(string path)
        {
            var content = GetVirtualFileContent(path);
            // The metadata is fixed: Hidden, ReadOnly and System attributes, today's date for all
            // timestamps, and a size equal to the content length. Null content gives a null
            // result, which callers read as "not virtual".
            return content == null ? null :
                new FileSystemEntryInfo
                {
                    Attributes = FileAttributes.Hidden | FileAttributes.ReadOnly | FileAttributes.System,
                    Created = DateTime.Today,
                    FileName = Constants.NameDesktopIniFile,
                    FileSize = content.Length,
                    ReparsePointTag = ReparsePointTag.None,
                    LastAccessed = DateTime.Today,
                    LastModified = DateTime.Today,
                };
        }

        /// <summary>
        /// The result is null when the path has no valid desktop location, the location has no
        /// provider, or the provider returns null. Every virtual branch above depends on this.
        /// </summary>
        [CanBeNull]
        private byte[] GetVirtualFileContent([NotNull] string path)
        {
            // only top level locations
            return DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(path)?.Provider?.GetVirtualDesktopIniContent();
        }

        #endregion
    }
}
