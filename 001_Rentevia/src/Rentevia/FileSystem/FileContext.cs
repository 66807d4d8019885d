using System;
using System.Collections.Generic;

namespace Rentevia.FileSystem
{
    /// <summary>
    /// Per-file context holding a changeable path, the process name, a last-write time
    /// (DateTime.MinValue until set) and a fixed list of handle contexts whose contents can change.
    /// </summary>
    public class FileContext : CbfsContext
    {
        public String Path;
        public readonly String ProcessName;
        public DateTime ModifiedLastWriteTime;
        public readonly List<HandleContext> Handles = new List<HandleContext>();

        public FileContext(String path, string processName)
        {
            this.Path = path;
            ProcessName = processName;
        }
    }
}
