using System;
using System.Collections.Generic;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Custom <see cref="CbfsContext"/> with general information about the opened file
    /// </summary>
    public class FileContext : CbfsContext
    {
        /// <summary>
        /// Path referencing the file.
        /// </summary>
        public string Path;

        /// <summary>
        /// <see cref="System.Diagnostics.Process"/> who opened the file.
        /// </summary>
        public readonly string ProcessName;

        /// <summary>
        /// The last write time of this file.
        /// </summary>
        public DateTime ModifiedLastWriteTime;

        /// <summary>
        /// Starts empty; holds one entry per open handle on this file, so several handles can share
        /// one file context.
        /// </summary>
        public readonly List<HandleContext> Handles = new List<HandleContext>();

        public FileContext(string path, string processName)
        {
            // Path has no null check; it is stored as given and may be reassigned later, while
            // ProcessName is fixed at construction.
            Path = path;
            ProcessName = processName;
        }
    }
}
