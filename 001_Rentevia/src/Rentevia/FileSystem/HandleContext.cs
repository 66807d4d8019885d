/*
 * Keeps an open SecFile for a handle; Contains holds only when that file's Rights include every
 * flag in desiredAccess.
 */
using Rentevia.Desktop.IO;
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

        public bool Contains(FileSystemRights desiredAccess)
        {
            return SecFile.Rights.HasFlag(desiredAccess);
        }
    }
}
