using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Fenvivia.Common.Net45.Helpers
{
    /// <summary>
    /// The shell's type name and icon of a file or folder (SHGetFileInfo).
    /// </summary>
    public static partial class NativeMethods
    {
        private const uint SHGFI_ICON = 0x100;
        private const uint SHGFI_LARGEICON = 0x0;
        private const uint SHGFI_SMALLICON = 0x1;
        private const uint SHGFI_TYPENAME = 0x400;
        private const uint SHGFI_USEFILEATTRIBUTES = 0x10;
        private const uint FILE_ATTRIBUTE_DIRECTORY = 0x10;
        private const uint FILE_ATTRIBUTE_NORMAL = 0x80;

        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public int iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        [DllImport("shell32.dll", CharSet = CharSet.Unicode)]
        private static extern IntPtr SHGetFileInfo(string pszPath, uint dwFileAttributes, ref SHFILEINFO psfi, uint cbFileInfo, uint uFlags);

        [DllImport("user32.dll", SetLastError = true)]
        private static extern bool DestroyIcon(IntPtr hIcon);

        /// <summary>The type name the shell shows for the file, e.g. "Text Document".</summary>
        public static string GetType(string path)
        {
            var info = GetFileInfo(path, FILE_ATTRIBUTE_NORMAL, SHGFI_TYPENAME);
            return info.szTypeName;
        }

        public static Icon GetIcon(string path, bool large)
        {
            return GetShellIcon(path, FILE_ATTRIBUTE_NORMAL, large);
        }

        public static Icon GetFolderIcon(string path, bool large)
        {
            return GetShellIcon(path, FILE_ATTRIBUTE_DIRECTORY, large);
        }

        private static Icon GetShellIcon(string path, uint attributes, bool large)
        {
            var info = GetFileInfo(path, attributes, SHGFI_ICON | (large ? SHGFI_LARGEICON : SHGFI_SMALLICON));
            var icon = (Icon) Icon.FromHandle(info.hIcon).Clone();
            DestroyIcon(info.hIcon);
            return icon;
        }

        /// <summary>
        /// Asks by name and attributes only, so the file need not exist or be reachable.
        /// </summary>
        private static SHFILEINFO GetFileInfo(string path, uint attributes, uint flags)
        {
            var info = new SHFILEINFO();
            SHGetFileInfo(path, attributes, ref info, (uint) Marshal.SizeOf(info), flags | SHGFI_USEFILEATTRIBUTES);
            return info;
        }
    }
}
