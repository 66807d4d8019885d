/*
 * Declares the Windows Shell FolderItem automation object as a late-bound COM interface. It lets
 * code read or rename an item and fetch the item's link object.
 */
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Shell32
{
    [ComImport]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    [Guid("FAC32C80-CBE4-11CE-8350-444553540000")]
    [DefaultMember("Name")]
    public interface FolderItem
    {
        [DispId(0)]
        string Name
        {
            [DispId(0)]
            [return: MarshalAs(UnmanagedType.BStr)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
            [param: MarshalAs(UnmanagedType.BStr)]
            [param: In]
            [MethodImpl(MethodImplOptions.InternalCall)]
            [DispId(0)]
            set;
        }
        /// <summary>
        /// GetLink comes back as a plain IDispatch object, so callers must cast it or late-bind it
        /// to the interface they need.
        /// </summary>
        [DispId(1610743813)]
        object GetLink
        {
            [DispId(1610743813)]
            [return: MarshalAs(UnmanagedType.IDispatch)]
            [MethodImpl(MethodImplOptions.InternalCall)]
            get;
        }
    }
}
