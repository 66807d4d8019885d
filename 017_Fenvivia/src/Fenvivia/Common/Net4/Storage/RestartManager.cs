/*
 * Declares P/Invoke bindings to the Windows Restart Manager (rstrtmgr.dll), which is used to find
 * the processes that hold a file open. A caller starts a session to get a handle, registers file
 * paths against it, asks for the affected processes with RmGetList, and ends the session with the
 * same handle. RmGetList is called twice: a first call with no buffer reports the needed count
 * through ERROR_MORE_DATA, and a second call with an array of that size fills it.
 */
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

// ReSharper disable InconsistentNaming

namespace Fenvivia.Common.Net4.Storage
{
    internal static class RestartManager
    {
        /// <summary>
        /// Win32 error that RmGetList returns when the array is too small; pnProcInfoNeeded then
        /// holds the required count.
        /// </summary>
        public const int ERROR_MORE_DATA = 234;
        public const int RmRebootReasonNone = 0;

        /// <summary>
        /// Maximum name lengths in characters; the struct fields add one for the terminating null
        /// of each fixed inline buffer.
        /// </summary>
        private const int CCH_RM_MAX_APP_NAME = 255;
        private const int CCH_RM_MAX_SVC_NAME = 63;

        internal enum RM_APP_TYPE
        {
            RmUnknownApp = 0,
            RmMainWindow = 1,
            RmOtherWindow = 2,
            RmService = 3,
            RmExplorer = 4,
            RmConsole = 5,
            RmCritical = 1000
        }

        /// <summary>
        /// The layout must match the native struct: names are fixed-size inline UTF-16 buffers
        /// rather than pointers, so every array element passed to RmGetList has the same size.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct RM_PROCESS_INFO
        {
            public RM_UNIQUE_PROCESS Process;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_APP_NAME + 1)]
            public string strAppName;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = CCH_RM_MAX_SVC_NAME + 1)]
            public string strServiceShortName;

            public RM_APP_TYPE ApplicationType;
            public uint AppStatus;
            public uint TSSessionId;
            [MarshalAs(UnmanagedType.Bool)]
            public bool bRestartable;
        }

        /// <summary>
        /// Identifies a process by its id plus its start time, so a reused id can be told apart
        /// from the earlier process.
        /// </summary>
        public struct RM_UNIQUE_PROCESS
        {
            public int dwProcessId;
            public System.Runtime.InteropServices.ComTypes.FILETIME ProcessStartTime;
        }

        [DllImport(@"rstrtmgr.dll", CharSet = CharSet.Unicode)]
        public static extern int RmRegisterResources(uint pSessionHandle,
                                                      uint nFiles, string[] rgsFilenames,
                                                      uint nApplications, [In] RM_UNIQUE_PROCESS[] rgApplications,
                                                      uint nServices,
                                                      string[] rgsServiceNames);

        [DllImport(@"rstrtmgr.dll", CharSet = CharSet.Auto)]
        public static extern int RmStartSession(out uint pSessionHandle, int dwSessionFlags, string strSessionKey);

        [DllImport(@"rstrtmgr.dll")]
        public static extern int RmEndSession(uint pSessionHandle);

        [DllImport(@"rstrtmgr.dll")]
        public static extern int RmGetList(uint dwSessionHandle,
                                           out uint pnProcInfoNeeded,
                                           ref uint pnProcInfo,
                                           [In, Out] RM_PROCESS_INFO[] rgAffectedApps,
                                           ref uint lpdwRebootReasons);
    }
}
