/*
 * Finds the name of the process behind a CBFS request. It first looks in the ProcessName stored in
 * the request's file context, then in the one stored in its directory-enumeration context. Only
 * when neither gives a name does it ask CBFS for the originator process, keeping just the file
 * name. The result is an empty string when every source fails, and never null.
 */
using System;
using Rentevia.FileSystem;
using callback.CBFSConnect;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.Desktop
{
    internal static class Helper
    {
        internal static string GetProcessName(CbfsRequest request)
        {
            string processName;
            // The per-handle contexts come first, so a name already stored there is reused before
            // the driver is asked again.
            if (TryGetCBfsFileProcessName(request.GetFileInfo(), out processName))
            {
                return processName;
            }

            if (TryGetCBfsFileProcessName(request.GetEnumerationInfo(), out processName))
            {
                return processName;
            }

            return GetProcessName(request.GetCbfs(), request.GetProcessAccess());
        }

        private static bool TryGetCBfsFileProcessName(CBFileInfo cbfileInfo, out string processName)
        {
            if (cbfileInfo == null)
            {
                processName = null;
                return false;
            }

            // Zero means no context object was attached to this handle.
            if (cbfileInfo.UserContext == IntPtr.Zero)
            {
                processName = null;
                return false;
            }

            // The as-cast yields null if the context is of another type, and a null ProcessName
            // also counts as not found, so lookup moves on to the next source.
            var fileContext = CbfsContext.GetContextFromIntPtr(cbfileInfo.UserContext) as FileContext;

            processName = fileContext?.ProcessName;
            return processName != null;
        }

        private static bool TryGetCBfsFileProcessName(CBEnumerationInfo cbfileInfo, out string processName)
        {
            if (cbfileInfo == null)
            {
                processName = null;
                return false;
            }

            if (cbfileInfo.UserContext == IntPtr.Zero)
            {
                processName = null;
                return false;
            }

            // Same steps as the file overload, but the context stored for an enumeration is a
            // DirectoryEnumerationContext.
            var fileContext = CbfsContext.GetContextFromIntPtr(cbfileInfo.UserContext) as DirectoryEnumerationContext;

            processName = fileContext?.ProcessName;
            return processName != null;
        }

        private static string GetProcessName(Cbfs cbfs, ProcessAccess access)
        {
            // Any failure while querying the originator is swallowed and turned into the
            // empty-string result, as is a request that has no originator.
            try
            {
                if (access.HasOriginator())
                {
                    return Path.GetFileName(cbfs.GetOriginatorProcessName());
                }
            }
            catch (Exception)
            {

            }

            return string.Empty;
        }
    } 
}
