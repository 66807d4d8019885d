/*
 * Per-handle context holding the opened SecFile and a reuse flag.
 */
using Rentevia.Core.IO;
using Fenvivia.Common.IO;

namespace Rentevia.FileSystem
{
    public class HandleContext : CbfsContext
    {
        public readonly SecFile SecFile;
        public bool WasReused;

        public HandleContext(SecFile secFile)
        {
            SecFile = secFile;
        }

        /// <summary>
        /// True only when every requested rights bit is present in SecFile.Rights, so an empty
        /// request always returns true.
        /// </summary>
        public bool Contains(FileSystemRights desiredAccess)
        {
            var result = (SecFile.Rights & desiredAccess) == desiredAccess;
            return result;
        }
    }
}
