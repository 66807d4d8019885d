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
        /// True when an open with rights and share could not stand beside a held open: either
        /// side asks for reading or writing that the other side's share does not allow.
        /// </summary>
        public static bool IsHandleConflict(FileSystemRights heldRights, FileSystemRights rights, FileShare heldShare, FileShare share)
        {
            return Denies(heldShare, rights) || Denies(share, heldRights);
        }

        private static bool Denies(FileShare share, FileSystemRights rights)
        {
            var reads = (rights & FileSystemRights.ReadData) != 0;
            var writes = (rights & (FileSystemRights.WriteData | FileSystemRights.AppendData)) != 0;
            return (reads && (share & FileShare.Read) == 0) || (writes && (share & FileShare.Write) == 0);
        }
    }
}
