using System;
using System.Runtime.InteropServices;
using Microsoft.Win32.SafeHandles;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// kernel32 calls on an open handle, for the operations that the long-path layer does not offer
    /// on a handle: truncate, flush, times and attributes, delete and rename.
    /// </summary>
    internal static class FileHelper
    {
        private const int FileBasicInfo = 0;
        private const int FileRenameInfo = 3;
        private const int FileDispositionInfo = 4;
        private const uint OpenExisting = 3;
        private const uint FileFlagBackupSemantics = 0x0200_0000;

        /// <summary>
        /// Times are FILETIME values; 0 leaves a time unchanged, and attributes 0 leave the
        /// attributes unchanged.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FILE_BASIC_INFO
        {
            public long CreationTime;
            public long LastAccessTime;
            public long LastWriteTime;
            public long ChangeTime;
            public uint FileAttributes;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetEndOfFile(SafeFileHandle handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool FlushFileBuffers(SafeFileHandle handle);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetFileTime(SafeFileHandle handle, ref long creationTime, ref long lastAccessTime, ref long lastWriteTime);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetFileInformationByHandle(SafeFileHandle handle, int fileInformationClass, ref FILE_BASIC_INFO information, int bufferSize);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool SetFileInformationByHandle(SafeFileHandle handle, int fileInformationClass, byte[] information, int bufferSize);

        [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        internal static bool SetEndOfFileUsingFileHandle(SafeFileHandle handle)
        {
            return SetEndOfFile(handle);
        }

        internal static void FlushFileBuffersUsingFileHandle(SafeFileHandle handle)
        {
            if (!FlushFileBuffers(handle))
            {
                ThrowLastError();
            }
        }

        internal static void SetFileTimeUsingFileHandle(SafeFileHandle handle, long creationTime, long lastAccessTime, long lastWriteTime)
        {
            if (!SetFileTime(handle, ref creationTime, ref lastAccessTime, ref lastWriteTime))
            {
                ThrowLastError();
            }
        }

        internal static void SetAttributesAndFileTimeUsingFileHandle(SafeFileHandle handle, FileAttributes attributes, long creationTime, long lastAccessTime, long lastWriteTime)
        {
            var information = new FILE_BASIC_INFO
            {
                CreationTime = creationTime,
                LastAccessTime = lastAccessTime,
                LastWriteTime = lastWriteTime,
                FileAttributes = (uint) attributes
            };
            if (!SetFileInformationByHandle(handle, FileBasicInfo, ref information, Marshal.SizeOf(information)))
            {
                ThrowLastError();
            }
        }

        /// <summary>
        /// Marks the file for deletion; it goes away when the last handle on it is closed.
        /// </summary>
        internal static void DeleteFileUsingHandle(SafeFileHandle handle)
        {
            var information = new byte[] { 1 };
            if (!SetFileInformationByHandle(handle, FileDispositionInfo, information, information.Length))
            {
                ThrowLastError();
            }
        }

        /// <summary>
        /// Renames the open file to a full path on the same volume; an existing file there is not
        /// replaced. FILE_RENAME_INFO holds a flag, a root handle, the name length and the name.
        /// </summary>
        internal static void MoveFileUsingHandle(SafeFileHandle handle, string destinationPath)
        {
            var nameOffset = IntPtr.Size == 8 ? 20 : 12;
            var name = System.Text.Encoding.Unicode.GetBytes(destinationPath);
            var information = new byte[nameOffset + name.Length + 2];
            BitConverter.GetBytes(name.Length).CopyTo(information, nameOffset - 4);
            name.CopyTo(information, nameOffset);
            if (!SetFileInformationByHandle(handle, FileRenameInfo, information, information.Length))
            {
                ThrowLastError();
            }
        }

        /// <summary>
        /// Opens a directory handle, which needs backup semantics.
        /// </summary>
        internal static SafeFileHandle OpenDirectoryHandle(string path, FileSystemRights rights, FileShare share)
        {
            var handle = CreateFile(path, (uint) rights, (uint) share, IntPtr.Zero, OpenExisting, FileFlagBackupSemantics, IntPtr.Zero);
            if (handle.IsInvalid)
            {
                ThrowLastError();
            }

            return handle;
        }

        internal static long ToFileTime(DateTime time)
        {
            // DateTime.MinValue stands for "not set" and becomes 0, which leaves the time unchanged.
            return time == DateTime.MinValue ? 0L : time.ToFileTime();
        }

        internal static void ThrowLastError()
        {
            Marshal.ThrowExceptionForHR(Marshal.GetHRForLastWin32Error());
        }
    }
}
