/*
 * Declares the kernel32 functions, error codes, wait constants and flag enums that Win32
 * named-pipe code needs, so managed code can call the API directly. In the usual server sequence,
 * CreateNamedPipe makes an instance, ConnectNamedPipe waits for a client, ReadFile and WriteFile
 * move bytes, and FlushFileBuffers, DisconnectNamedPipe and CloseHandle end the session. In the
 * usual client sequence, WaitNamedPipe waits for a free instance, CreateFile with OPEN_EXISTING
 * opens it, and SetNamedPipeHandleState can switch the handle to message reads.
 */
#region Pipe-Native Classes

/// <summary>
/// Skips the runtime's unmanaged-code permission stack walk on every call through these imports.
/// </summary>
[System.Security.SuppressUnmanagedCodeSecurity]
public class PipeNative
{
    #region Constants

    /// <summary>
    /// Passed as nMaxInstances, 255 lets the system limit instances only by available resources.
    /// </summary>
    public const uint PIPE_UNLIMITED_INSTANCES = 255;

    /// <summary>
    /// Declared as ulong, but GetLastError returns uint, which widens implicitly, so comparisons
    /// against these codes compile without casts.
    /// </summary>
    public const ulong ERROR_SUCCESS = 0;
    public const ulong ERROR_CANNOT_CONNECT_TO_PIPE = 2;
    /// <summary>
    /// A client that gets this code from CreateFile should call WaitNamedPipe and then try to open
    /// the pipe again.
    /// </summary>
    public const ulong ERROR_PIPE_BUSY = 231;
    public const ulong ERROR_NO_DATA = 232;
    public const ulong ERROR_PIPE_NOT_CONNECTED = 233;
    /// <summary>
    /// In message read mode, ReadFile returns false with this code when a message is larger than
    /// the buffer, and the rest of the message stays readable.
    /// </summary>
    public const ulong ERROR_MORE_DATA = 234;
    /// <summary>
    /// ConnectNamedPipe returns false with this code when a client connected before the call, which
    /// still counts as a connection.
    /// </summary>
    public const ulong ERROR_PIPE_CONNECTED = 535;
    public const ulong ERROR_PIPE_LISTENING = 536;

    /// <summary>
    /// WaitNamedPipe takes an int, so 0xffffffff needs an unchecked cast to int, which gives -1.
    /// </summary>
    public const uint NMPWAIT_WAIT_FOREVER = 0xffffffff;
    public const uint NMPWAIT_NOWAIT = 0x00000001;
    public const uint NMPWAIT_USE_DEFAULT_WAIT = 0x00000000;

    /// <summary>
    /// CreateNamedPipe and CreateFile return this value as an IntPtr on failure, so compare against
    /// new IntPtr(INVALID_HANDLE_VALUE).
    /// </summary>
    public const int INVALID_HANDLE_VALUE = -1;

    #endregion

    #region Imports

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "GetLastError", SetLastError = true)]
    public static extern uint GetLastError();

    /// <summary>
    /// With the default ANSI charset and no ExactSpelling, this binds to CreateNamedPipeA, and an
    /// IntPtr.Zero security argument gives the default descriptor.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "CreateNamedPipe", SetLastError = true)]
    public static extern System.IntPtr CreateNamedPipe(
        string lpName,
        PipeOpenMode dwOpenMode,
        PipeMode dwPipeMode,
        uint nMaxInstances,
        uint nOutBufferSize,
        uint nInBufferSize,
        uint nDefaultTimeOut,
        System.IntPtr pipeSecurityAttributes);

    /// <summary>
    /// With IntPtr.Zero for lpOverlapped, the call blocks until a client opens the instance.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "ConnectNamedPipe", SetLastError = true)]
    public static extern bool ConnectNamedPipe(
        System.IntPtr hHandle,
        System.IntPtr lpOverlapped);

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "WaitNamedPipe", SetLastError = true)]
    public static extern bool WaitNamedPipe(
        string name,
        int timeout);

    /// <summary>
    /// A client calls this after CreateFile to switch to PIPE_READMODE_MESSAGE, and passing
    /// IntPtr.Zero for the last two arguments leaves those settings unchanged.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "SetNamedPipeHandleState", SetLastError = true)]
    public static extern bool SetNamedPipeHandleState(
        System.IntPtr hHandle,
        ref PipeMode lpMode,
        System.IntPtr lpMaxCollectionCount,
        System.IntPtr lpCollectDataTimeout);

    /// <summary>
    /// hTemplateFile is declared uint, so pass 0 when opening a pipe.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "CreateFile", SetLastError = true)]
    public static extern System.IntPtr CreateFile(string lpFileName,
        FileDesiredAccess dwDesiredAccess,
        FileShareMode dwShareMode,
        System.IntPtr fileSecurityAttributes,
        FileCreationDisposition dwCreationDisposition,
        uint dwFlagsAndAttributes,
        uint hTemplateFile);

    /// <summary>
    /// A synchronous read can return fewer bytes than nNumberOfBytesToRead, so the out count is the
    /// only valid length in the buffer.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "ReadFile", SetLastError = true)]
    public static extern bool ReadFile(
        System.IntPtr hHandle,
        byte[] lpBuffer,
        uint nNumberOfBytesToRead,
        out uint lpNumberOfBytesRead,
        System.IntPtr lpOverlapped);

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "WriteFile", SetLastError = true)]
    public static extern bool WriteFile(
        System.IntPtr hHandle,
        byte[] lpBuffer,
        uint nNumberOfBytesToWrite,
        out uint lpNumberOfBytesWritten,
        System.IntPtr lpOverlapped);

    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "CloseHandle", SetLastError = true)]
    public static extern bool CloseHandle(
        System.IntPtr hHandle);

    /// <summary>
    /// On a pipe, this blocks until the other end has read all written data, which is why it
    /// belongs before DisconnectNamedPipe.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "FlushFileBuffers", SetLastError = true)]
    public static extern bool FlushFileBuffers(
        System.IntPtr hHandle);

    /// <summary>
    /// Any data the client has not read is discarded, and the server handle can then be reused with
    /// ConnectNamedPipe.
    /// </summary>
    [System.Runtime.InteropServices.DllImportAttribute("kernel32.dll", EntryPoint = "DisconnectNamedPipe", SetLastError = true)]
    public static extern bool DisconnectNamedPipe(
        System.IntPtr hHandle);

    #endregion
}

#endregion

#region Enums

[System.FlagsAttribute()]
public enum PipeOpenMode : uint
{
    PIPE_ACCESS_INBOUND = 0x00000001,
    PIPE_ACCESS_OUTBOUND = 0x00000002,
    /// <summary>
    /// Duplex is the two bits combined: 1 | 2 = 3.
    /// </summary>
    PIPE_ACCESS_DUPLEX = 0x00000003,
}

[System.FlagsAttribute()]
public enum FileShareMode : uint
{
    Zero = 0,
    FILE_SHARE_DELETE = 4,
    FILE_SHARE_READ = 1,
    FILE_SHARE_WRITE = 2,
}

/// <summary>
/// Read and write access are combined as GENERIC_READ | GENERIC_WRITE = 0xC0000000.
/// </summary>
[System.FlagsAttribute()]
public enum FileDesiredAccess : uint
{
    GENERIC_READ = 0x80000000,
    GENERIC_WRITE = 0x40000000,
    GENERIC_EXECUTE = 0x20000000,
    GENERIC_ALL = 0x10000000,
}

/// <summary>
/// The values are single choices, not bits, because CREATE_NEW (1) | CREATE_ALWAYS (2) gives 3,
/// which is OPEN_EXISTING.
/// </summary>
[System.FlagsAttribute()]
public enum FileCreationDisposition : uint
{
    CREATE_NEW = 1,
    CREATE_ALWAYS = 2,
    OPEN_EXISTING = 3,
    OPEN_ALWAYS = 4,
    TRUNCATE_EXISTING = 5,
}

/// <summary>
/// Members are combined with |, and the three zero-valued members are the defaults, so
/// PIPE_TYPE_MESSAGE | PIPE_READMODE_MESSAGE | PIPE_WAIT gives 6.
/// </summary>
public enum PipeMode : uint
{
    PIPE_TYPE_BYTE = 0x00000000,
    PIPE_TYPE_MESSAGE = 0x00000004,
    PIPE_READMODE_BYTE = 0x00000000,
    PIPE_READMODE_MESSAGE = 0x00000002,
    PIPE_WAIT = 0x00000000,
    PIPE_NOWAIT = 0x00000001,
}

#endregion
