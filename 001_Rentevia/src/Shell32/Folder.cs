/*
 * Declares the Windows Shell Folder automation object as a late-bound COM interface. It exposes
 * the folder's title and looks up one of its items by name.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Shell32
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("BBCBDE60-C3FF-11CE-8350-444553540000")]
    [DefaultMember("Title")]
    public interface Folder
    {
        /// <summary>
        /// ParseName passes the item name as a BSTR and returns the matching FolderItem as a COM
        /// interface.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1610743813)]
        [return: MarshalAs(UnmanagedType.Interface)]
        FolderItem ParseName([In] [MarshalAs(UnmanagedType.BStr)] string bName);
        [DispId(0)]
        string Title
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
