using System;
using System.Runtime.InteropServices;


internal static partial class RestartManagerNative {

    // RmStartSession:
    // ppSessionHandle   NOT OPTIONAL 
    //      receives the allocated handle for the new session.
    // dwSessionFlags    ALWAYS 0
    // strSessionkey     not operational => String.Empty
    [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
    public static extern int RmStartSession(out uint handle, int flags, string key);


    // RmEndSession:
    // pSessionHandle    NOT OPTIONAL     valid registered session handle
    [DllImport("rstrtmgr.dll")]
    public static extern int RmEndSession(uint handle);


    // RmRegisterResources:
    // pSessionHandle               NOT OPTIONAL    
    // nFiles                       can be 0
    // rgsFilenames                 can be null     file paths      
    // nApplications                can be 0
    // rgApplications               can be null     system-wide resources
    // dwServices                   can be 0
    // rgsServiceNames              can be null
    [DllImport("rstrtmgr.dll", CharSet = CharSet.Unicode)]
    public static extern int RmRegisterResources(uint sHandle, uint nFiles,
    string[] filenames, uint appProcCount, [In] RM_UNIQUE_PROCESS[] apps,
    uint svcCount, string[] ssvcNames);


    // To retrieve the list of affected applications:
    // 1. Call RmGetList with pnProcInfo=0 first to get the size of the required
    //    array in pnProcInfoNeeded.
    // 2. Supply an array with at least this many entries.
    // 3. RmGetList updates that value to indicate the number of items returned.
    [DllImport("rstrtmgr.dll")]
    public static extern int RmGetList(uint dwSessionHandle, out uint pnProcInfoNeeded,
    ref uint pnProcInfo, [In, Out] RmProcessInfo[] rgAffectedApps, ref uint lpdwRebootReasons);

    /// <summary>
    /// Identifies a process by id and start time, because ids can be reused.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct RM_UNIQUE_PROCESS {
        public int dwProcessId;
        /// <summary>
        /// The start time tells apart a new process that reuses the same id.
        /// </summary>
        public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
    }

    /// <summary>
    /// Unicode charset is needed so the fixed strings match the native wide-character layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    public struct RmProcessInfo {
        public RM_UNIQUE_PROCESS Process;
        /// <summary>
        /// Fixed to 256 characters in the native struct. Longer names are cut.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
        public string strAppName;
        /// <summary>
        /// Fixed to 64 characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
        public string strServiceShortName;
        public RestartManager.ApplicationType ApplicationType;
        /// <summary>
        /// Bit flags for status, not a count.
        /// </summary>
        public uint AppStatus;
        public uint TSSessionId;
        /// <summary>
        /// Marshalled as a 4-byte BOOL, not a 1-byte bool.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool bRestartable;
    }
}
