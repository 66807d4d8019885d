/*
 * Makes the drive show a generated desktop.ini in each top-level folder whose desktop location has
 * a provider that supplies content, and adds entries from the settings "directories" folder to the
 * root listing. While content exists, the desktop.ini bypasses the base filter: OpenFile,
 * CleanupFile and CloseFile return early for it, ReadFile copies from the generated bytes, and
 * GetFileInfo and EnumerateDirectory report metadata from a synthesized FileSystemEntryInfo.
 * Whether a path gets the virtual file is decided again on every call by asking
 * DesktopLocationManager for a valid location. Per-enumeration state lives in the
 * DirectoryEnumerationContext attached to the enumeration; it keeps desktop.ini from being added
 * twice and holds the virtual directory enumerator.
 */
using Fenvivia.Common;
using Rentevia.Core;
using Fenvivia.Common.IO;
using Rentevia.Desktop.IO;
using System;
using FileAccess = Fenvivia.Common.IO.FileAccess;
using FileSystemEntryInfo = Fenvivia.Common.IO.FileSystemEntryInfo;
using System.Text.RegularExpressions;
using System.Collections.Generic;

namespace Rentevia.FileSystem.Filter
{
    public class VirtualFileSystemFilter : FileSystemFilter
    {
        /// <summary>The desktop.ini the drive shows for a folder of its own.</summary>
        public const string DefaultVirtualDesktopIniContent = "CLSID={F47A9AAA-1AD9-44A2-A1BD-D26A7D1B6DA4}\r\nConfirmFileOp=0\r\n";

        public VirtualFileSystemFilter()
        {
        }

        #region CBFS events

        public override void OpenFile(string processName, string fileName, FileSystemRights desiredAccess, FileFlags flags, FileAttributes attributes, FileShare shareMode, CBFileInfo fileInfo, CBHandleInfo handleInfo, FileMode mode)
        {
            // The check needs both a desktop.ini path one level down and non-null content;
            // otherwise the open goes to the base filter like any other file.
            if(IsVirtualDesktopIni(fileName) && GenerateVirtualDesktopIni(fileName) != null)
            {
                // virtual desktop.ini cannot be deleted
                if (desiredAccess.HasFlag(FileSystemRights.Delete) || flags.HasFlag(FileFlags.DeleteOnClose))
                {
                    // Delete access or DeleteOnClose is refused; any other access succeeds without
                    // a real file being opened.
                    throw new UnauthorizedAccessException();
                }
                return;
            }

            base.OpenFile(processName, fileName, desiredAccess, flags, attributes, shareMode, fileInfo, handleInfo, mode);
        }

        public override void CleanupFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            if (IsVirtualDesktopIni(fileInfo) && GenerateVirtualDesktopIni(fileInfo.FileName) != null)
            {
                // The base opened no handle for the virtual file, so cleanup is skipped for it,
                // and CloseFile does the same.
                return;
            }

            base.CleanupFile(fileInfo, handleInfo);
        }

        public override void CloseFile(CBFileInfo fileInfo, CBHandleInfo handleInfo)
        {
            if (IsVirtualDesktopIni(fileInfo) && GenerateVirtualDesktopIni(fileInfo.FileName) != null)
            {
                return;
            }

            base.CloseFile(fileInfo, handleInfo);
        }

        public override void ReadFile(CBFileInfo fileInfo, long offset, byte[] buffer, int bytesToRead, ref int bytesRead)
        {
            if(IsVirtualDesktopIni(fileInfo.FileName))
            {
                var content = GenerateVirtualDesktopIni(fileInfo.FileName);
                if (content != null)
                {
                    // Reports only the bytes that remain in the generated content from offset.
                    var available = offset < content.Length ? (int)Math.Min(bytesToRead, content.Length - offset) : 0;
                    // Example: with 60 content bytes, offset 40 and bytesToRead 100 give 20; an
                    // offset of 60 or more gives 0, and nothing is copied.
                    if (available > 0)
                    {
                        CommonUtils.CopyByteArrayTo(content, (int)offset, available, buffer, 0);
                    }
                    bytesRead = available;
                    return;
                }
            }
            
            base.ReadFile(fileInfo, offset, buffer, bytesToRead, ref bytesRead);
        }

        public override void GetFileInfo(string fileName, string processName, ref bool fileExists, ref DateTime creationTime, ref DateTime lastAccessTime,
            ref DateTime lastWriteTime, ref DateTime changeTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref int hardLinkCount, ref string shortFileName, ref string realFileName, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            if (IsVirtualDesktopIni(fileName))
            {
                // Metadata comes from the generated entry, so the size reported here equals the
                // length ReadFile serves.
                var info = GenerateVirtualDesktopIniFileSystemEntryInfo(fileName);
                if (info != null)
                {
                    // hardLinkCount and realFileName are set here because SetMetadata does not
                    // touch them; other ref values such as changeTime keep what the caller passed
                    // in.
                    fileExists = true;
                    hardLinkCount = 1;
                    realFileName = info.FileName;
                    SetMetadata(info, ref fileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref fileAttributes);
                    return;
                }
            }
            
            base.GetFileInfo(fileName, processName, ref fileExists, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref changeTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref hardLinkCount, ref shortFileName, ref realFileName, ref isEncrypted, ref onDemandState);
        }

        public override void EnumerateDirectory(CBFileInfo fileInfo, CBHandleInfo handleInfo, CBEnumerationInfo enumerationInfo, string processName, string mask, bool restart,
            ref bool fileFound, ref string fileName, ref string shortFileName, ref DateTime creationTime, ref DateTime lastAccessTime,
            ref DateTime lastWriteTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes, ref bool? isEncrypted, ref OnDemandState? onDemandState)
        {
            // The base produces the next real entry first, and the virtual desktop.ini and
            // directories are layered on its result.
            base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, restart, ref fileFound, ref fileName, ref shortFileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);

            // The context lives across the calls of one enumeration and carries the mask, the
            // desktop.ini flag and the virtual directory enumerator.
            var context = (DirectoryEnumerationContext)CbfsContext.GetContextFromIntPtr(enumerationInfo.UserContext);

            // virtual desktop.ini for root directories i.e. cloud storages and fake directories in 'Rentevia' folder
            if (Path.Split(fileInfo.FileName).Length == 1)
            {
                // A real desktop.ini returned by the base is replaced with the virtual one's
                // metadata.
                var overwriteRealDesktopIni = fileFound && IOUtils.IsDesktopIniFilename(fileName);
                // Once the real entries run out, the virtual file is added if it matches the mask,
                // but only once per enumeration via the flag.
                var addDesktopIni = (!fileFound && !context.ProcessedLocationDesktopIni && (context.IsFullMask || Regex.IsMatch("desktop.ini", context.RegexMask, RegexOptions.IgnoreCase)));
                if (overwriteRealDesktopIni || addDesktopIni)
                {
                    // check if we should add/overwrite desktop.ini
                    var info = GenerateVirtualDesktopIniFileSystemEntryInfo(fileInfo.FileName);
                    if (info != null)
                    {
                        fileFound = true;
                        SetMetadata(info, ref fileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref fileAttributes);
                        // The flag is also set after an overwrite, which stops the end-of-listing
                        // step from adding a second desktop.ini.
                        context.ProcessedLocationDesktopIni = true;
                    }
                }
            }

            // virtual directories
            if (!fileFound && fileInfo.FileName == @"\" && context.VirtualEnumerator == null)
            {
                // If the directories folder is missing, the listing ends here with fileFound false
                // and VirtualEnumerator still null, so a later call tries again.
                try
                {
                    var virtualFileSystemEntries = new List<FileSystemEntryInfo>();
                    // Only entries that match the mask are kept, and names IOUtils treats as
                    // hidden get the Hidden attribute.
                    foreach (var entry in Directory.GetFileSystemEntryInfos(Path.Combine(Directory.GetSpecialDirectory(SpecialFolder.RenteviaSettings), "directories"), false))
                    {
                        if (context.IsFullMask || Regex.IsMatch(entry.FileName, context.RegexMask, RegexOptions.IgnoreCase))
                        {
                            if (IOUtils.IsHiddenFilename(entry.FileName))
                            {
                                entry.Attributes |= FileAttributes.Hidden;
                            }
                            virtualFileSystemEntries.Add(entry);
                        }
                    }

                    // With the enumerator stored in the context, the folder is read once per
                    // enumeration; the base is then called again with restart cleared, now that
                    // the enumerator is in place.
                    context.VirtualEnumerator = virtualFileSystemEntries.GetEnumerator();
                    restart = false;
                    base.EnumerateDirectory(fileInfo, handleInfo, enumerationInfo, processName, mask, restart, ref fileFound, ref fileName, ref shortFileName, ref creationTime, ref lastAccessTime, ref lastWriteTime, ref size, ref allocationSize, ref fileId, ref fileAttributes, ref isEncrypted, ref onDemandState);
                }
                catch (Fenvivia.Common.IO.DirectoryNotFoundException)
                {
                    // ignore
                }
            }
        }

        private void SetMetadata(FileSystemEntryInfo info, ref string fileName, ref DateTime creationTime, ref DateTime lastAccessTime, ref DateTime lastWriteTime, ref long size, ref long allocationSize, ref long fileId, ref uint fileAttributes)
        {
            // fileId is always 0 for these synthesized entries, and the allocation size equals the
            // content size.
            fileId = 0;
            fileName = info.FileName;
            fileAttributes = (uint)info.Attributes;
            creationTime = info.Created;
            lastAccessTime = info.LastAccessed;
            lastWriteTime = info.LastModified;
            allocationSize = info.FileSize;
            size = allocationSize;
        }

        #endregion

        #region desktop.ini

        private bool IsVirtualDesktopIni(CBFileInfo fileInfo)
        {
            return IsVirtualDesktopIni(fileInfo.FileName);
        }

        private bool IsVirtualDesktopIni(string path)
        {
            // A null path is never the virtual file.
            if (path == null)
            {
                return false;
            }

            var parts = Path.Split(path);
            // Exactly two path parts, a folder and a desktop.ini name, so only a desktop.ini
            // directly inside a top-level folder qualifies.
            return (parts.Length == 2) && IOUtils.IsDesktopIniFilename(parts[1]);
        }

        // generates virtual desktop.ini file and hides it.
        private FileSystemEntryInfo GenerateVirtualDesktopIniFileSystemEntryInfo(string path)
        {
            var content = GenerateVirtualDesktopIni(path);
            if (content == null)
            {
                return null;
            }

            // Hidden, ReadOnly and System, with today's date for every timestamp; FileSize is the
            // generated content length, so GetFileInfo, EnumerateDirectory and ReadFile agree.
            return new FileSystemEntryInfo
            {
                Attributes = FileAttributes.Hidden | FileAttributes.ReadOnly | FileAttributes.System,
                Created = DateTime.Today,
                FileName = "desktop.ini",
                FileSize = content.Length,
                ReparsePointTag = ReparsePointTag.None,
                LastAccessed = DateTime.Today,
                LastModified = DateTime.Today
            };
        }

        // generates content of virtual desktop.ini file if location in path is valid
        private byte[] GenerateVirtualDesktopIni(string path)
        {
            var location = Desktop.Locations.DesktopLocationManager.Instance.GetValidDesktopLocationForVirtualPath(path);
            // Null when no valid location matches the path, when it has no provider, or when the
            // provider returns null; every caller treats null as no virtual desktop.ini.
            return location?.Provider?.GetVirtualDesktopIniContent();
        }

        #endregion
    }
}
