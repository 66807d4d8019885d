/*
 * Pairs a SecFile with a flag saying whether it was renamed. Callers can check a requested access
 * against that file's Rights, and Contains leaves the actual test to CheckRight.
 */
using Alphaleonis.Win32.Filesystem;

using Rentevia.Common.IO;
using Rentevia.FileSystem.IO;

namespace Rentevia.FileSystem
{
    public class HandleContext
    {
        public SecFile SecFile;

        public bool WasRenamed;

        public HandleContext(SecFile secFile, bool wasRenamed)
        {
            SecFile = secFile;
            WasRenamed = wasRenamed;
        }

        public bool Contains(FileSystemRights desiredAccess)
        {
            FileSystemRights matchedRights = SecFile.Rights;
            bool result = matchedRights.CheckRight(desiredAccess);

            return result;
        }
    }
}
