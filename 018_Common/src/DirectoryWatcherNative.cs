/*
 * Declares the Win32 ReadDirectoryChangesW call and the CreateFile values needed to open a
 * directory handle and watch it asynchronously.
 */
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.Win32.SafeHandles;

internal static class DirectoryWatcherNative
{
    /// <summary>
    /// SetLastError lets a false return be explained through Marshal.GetLastWin32Error;
    /// watchSubtree is a Win32 BOOL, so any nonzero value includes subdirectories.
    /// </summary>
    [DllImport("Kernel32.dll", EntryPoint = "ReadDirectoryChangesW", CharSet = CharSet.Auto, SetLastError = true)]
    public static extern unsafe bool ReadDirectoryChangesW(
      SafeFileHandle directoryHandle,
      HandleRef buffer,
      int bufferLength,
      int watchSubtree,
      int notifyFilter,
      out int bytesReturned,
      NativeOverlapped* overlapped,
      HandleRef completionRoutine);

    internal static uint FileShareRead = 1;
    internal static uint FileListDirectory = 1;
    internal static uint FileShareDelete = 4;
    internal static uint FileShareWrite = 2;
    internal static uint OpenExisting = 3;
    /// <summary>
    /// Backup semantics (0x02000000) lets CreateFile open a directory rather than a file.
    /// </summary>
    internal static uint FileFlagBackupSemantics = 33554432;
    /// <summary>
    /// 0x40000000 opens the handle for overlapped I/O, which the NativeOverlapped pointer above
    /// requires.
    /// </summary>
    internal static uint FileFlagOverlapped = 1073741824;
}
