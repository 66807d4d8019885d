using System;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

namespace Fenvivia.Common.IO
{
    public static partial class NetworkUtils
    {
        private const int FileIdBothDirectoryInfo = 10;
        private const uint FileListDirectory = 0x0001;
        private const uint FileShareReadWriteDelete = 0x0007;
        private const uint OpenExisting = 3;
        private const uint FileFlagBackupSemantics = 0x0200_0000;
        private const int ErrorNoMoreFiles = 18;

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool GetFileInformationByHandleEx(SafeFileHandle handle, int fileInformationClass, byte[] information, int bufferSize);

        /// <summary>
        /// Lists the directory through its handle (GetFileInformationByHandleEx with
        /// FileIdBothDirectoryInfo), which older servers and some redirectors do not offer. A
        /// directory that cannot be opened at all counts as not supported.
        /// </summary>
        private static bool ProbeModernFileApi(string path, CancellationToken cancellationToken)
        {
            using (var handle = CreateFile(path, FileListDirectory, FileShareReadWriteDelete, IntPtr.Zero, OpenExisting, FileFlagBackupSemantics, IntPtr.Zero))
            {
                cancellationToken.ThrowIfCancellationRequested();
                if (handle.IsInvalid)
                {
                    return false;
                }

                var buffer = new byte[64 * 1024];
                return GetFileInformationByHandleEx(handle, FileIdBothDirectoryInfo, buffer, buffer.Length) || Marshal.GetLastWin32Error() == ErrorNoMoreFiles;
            }
        }
    }
}
