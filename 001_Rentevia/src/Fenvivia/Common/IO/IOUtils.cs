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

        public static bool IsRecycleBinFilename(string filename)
        {
            return string.Equals(filename, "$RECYCLE.BIN", StringComparison.OrdinalIgnoreCase) || string.Equals(filename, "RECYCLER", StringComparison.OrdinalIgnoreCase);
        }
    }
}
