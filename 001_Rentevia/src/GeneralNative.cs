using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using Fenvivia.Common.Logging;

namespace Native
{
    /// <summary>
    /// Shell calls of the desktop part: telling Explorer about changed items and opening Explorer.
    /// </summary>
    public static class GeneralNative
    {
        /// <summary>Shell change events (SHCNE_*).</summary>
        public enum SHCNE : uint
        {
            RENAMEITEM = 0x00000001,
            CREATE = 0x00000002,
            DELETE = 0x00000004,
            MKDIR = 0x00000008,
            RMDIR = 0x00000010,
            ATTRIBUTES = 0x00000800,
            UPDATEDIR = 0x00001000,
            UPDATEITEM = 0x00002000
        }

        /// <summary>Shell change flags (SHCNF_*): the kind of item given and how to deliver.</summary>
        [Flags]
        public enum SHCNF : uint
        {
            IDLIST = 0x0000,
            PATHW = 0x0005,
            FLUSH = 0x1000
        }

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(SHCNE wEventId, SHCNF uFlags, IntPtr dwItem1, IntPtr dwItem2);

        /// <summary>
        /// Tells the shell about a change of the item at the given path.
        /// </summary>
        public static void SHChangeNotifyWithPath(SHCNE eventId, SHCNF flags, string path)
        {
            var pathPointer = Marshal.StringToHGlobalUni(path);
            try
            {
                SHChangeNotify(eventId, flags | SHCNF.PATHW, pathPointer, IntPtr.Zero);
            }
            finally
            {
                Marshal.FreeHGlobal(pathPointer);
            }
        }

        /// <summary>
        /// Opens Explorer at the path, or at its folder with the item selected; a failure is
        /// logged.
        /// </summary>
        public static void OpenExplorerWithLogging(string path, bool select)
        {
            try
            {
                Process.Start("explorer.exe", select ? $"/select,\"{path}\"" : $"\"{path}\"");
            }
            catch (Exception e)
            {
                Log.UI.Error($"Opening Explorer at '{path}' failed", e);
            }
        }
    }
}

namespace Native.Legacy
{
    /// <summary>
    /// The shell calls in the older form, with plain numbers for events and flags.
    /// </summary>
    public static class GeneralNative
    {
        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        public static extern int SHParseDisplayName(string pszName, IntPtr pbc, out IntPtr ppidl, uint sfgaoIn, IntPtr psfgaoOut);

        [DllImport("shell32.dll")]
        public static extern void SHChangeNotify(uint wEventId, uint uFlags, IntPtr dwItem1, IntPtr dwItem2);
    }
}
