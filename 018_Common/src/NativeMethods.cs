/*
 * Declares internal contracts for objects that hand out resource handles, report whether a handle
 * is in use and release resources, plus P/Invoke bindings to the Windows Restart Manager. The
 * calls follow a session order: RmStartSession yields a handle, RmRegisterResources adds file
 * paths, RmGetList fills RmProcessInfo entries for processes using them, and RmEndSession closes
 * the session. The structs use sequential layout so they match the native records.
 */
using System.Runtime.InteropServices;

internal interface IResourceProvider {

    IResourceHandle GetResourceHandle();
}

internal interface IResourceReleaser {

    void ReleaseResources();
}

internal interface IResourceHandle {

    bool IsInUse();

    object GetState();

    void Release();
}

internal static class RestartManager {

    [DllImport("rstrtmgr.dll", EntryPoint = "RmRegisterResources", CharSet = CharSet.Unicode)]
    public static extern int RmRegisterResources(uint sessionHandle, uint fileCount, string[] fileNames, uint applicationCount, [In] RmUniqueProcess[] applications, uint serviceCount, string[] serviceNames);

    [DllImport("rstrtmgr.dll", EntryPoint = "RmStartSession", CharSet = CharSet.Auto)]
    public static extern int RmStartSession(out uint sessionHandle, int sessionFlags, string sessionKey);

    [DllImport("rstrtmgr.dll", EntryPoint = "RmEndSession")]
    public static extern int RmEndSession(uint sessionHandle);

    /// <summary>
    /// processInfoCount carries the array length in and the number of filled entries out, while
    /// processInfoNeeded reports how many entries the buffer must hold.
    /// </summary>
    [DllImport("rstrtmgr.dll", EntryPoint = "RmGetList")]
    public static extern int RmGetList(uint sessionHandle, out uint processInfoNeeded, ref uint processInfoCount, [In, Out] RmProcessInfo[] processInfo, ref uint rebootReasons);

    public enum ApplicationType
    {
        RmUnknownApp = 0,
        RmMainWindow = 1,
        RmOtherWindow = 2,
        RmService = 3,
        RmExplorer = 4,
        RmConsole = 5,
        RmCritical = 1000
    }

    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RmProcessInfo
    {
        public RmUniqueProcess Process;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string ApplicationName;

        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string ServiceShortName;

        public ApplicationType ApplicationType;
        public uint AppStatus;
        public uint TSSessionId;

        [MarshalAs(UnmanagedType.Bool)]
        public bool Restartable;
    }

    /// <summary>
    /// A process ID alone can be reused, so pairing it with the start time identifies one process.
    /// </summary>
    public struct RmUniqueProcess
    {
        public int ProcessId;
        public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
    }
}
