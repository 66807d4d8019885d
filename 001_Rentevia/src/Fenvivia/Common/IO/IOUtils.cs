using System;

namespace Fenvivia.Common.IO
{
    /// <summary>Names of items that the system keeps for itself in every folder.</summary>
    public static class IOUtils
    {
        public static bool IsDesktopIniFilename(string filename)
        {
            return string.Equals(filename, "desktop.ini", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Dot names, which file browsers keep out of sight.</summary>
        public static bool IsHiddenFilename(string filename)
        {
            return filename != null && filename.StartsWith(".", StringComparison.Ordinal);
        }

        /// <summary>The names the system gives its recycle bin folders.</summary>
        public static readonly string[] RecycleBinFilenames = { "$RECYCLE.BIN", "RECYCLER" };

        public static bool IsRecycleBinFilename(string filename)
        {
            return string.Equals(filename, "$RECYCLE.BIN", StringComparison.OrdinalIgnoreCase) || string.Equals(filename, "RECYCLER", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Entries that no folder state counts: the names the system and the sync clients keep for
        /// themselves.
        /// </summary>
        public static bool IsIgnorable(this FileSystemEntryInfo info)
        {
            return Rentevia.Common.IO.IOUtils.IsIgnorableFilename(info.FileName);
        }

        /// <summary>A directory junction (mount point), the file system's hard link of a folder.</summary>
        public static bool IsHardLink(FileSystemEntryInfo info)
        {
            return info.IsReparsePoint && info.ReparsePointTag == ReparsePointTag.MountPoint;
        }

        public static bool IsSymLink(FileSystemEntryInfo info)
        {
            return info.IsReparsePoint && info.ReparsePointTag == ReparsePointTag.SymLink;
        }

        /// <summary>
        /// Whether a handle opened with openRights and openShare keeps a second open with newRights
        /// and newShare from succeeding: each handle must share the reading, writing and deleting
        /// that the other one asks for.
        /// </summary>
        public static bool IsHandleConflict(FileSystemRights openRights, FileSystemRights newRights, FileShare openShare, FileShare newShare)
        {
            return !IsShared(newRights, openShare) || !IsShared(openRights, newShare);
        }

        private static bool IsShared(FileSystemRights rights, FileShare share)
        {
            return (!rights.HasFlag(FileSystemRights.ReadData) || share.HasFlag(FileShare.Read))
                && ((rights & (FileSystemRights.WriteData | FileSystemRights.AppendData)) == 0 || share.HasFlag(FileShare.Write))
                && (!rights.HasFlag(FileSystemRights.Delete) || share.HasFlag(FileShare.Delete));
        }
    }
}
