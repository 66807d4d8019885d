/*
 * Carries a Win32 error code, given unsigned, as a Win32Exception.
 */
using System.ComponentModel;

namespace Rentevia.FileSystem
{
    public class FileSystemError : Win32Exception
    {
        public FileSystemError(uint error)
            : base((int)error)
        {
        }
    }
}
