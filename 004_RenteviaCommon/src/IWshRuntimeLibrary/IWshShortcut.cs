/*
 * COM interop view of the Windows Script Host shortcut object, exposing only IconLocation,
 * TargetPath and Save. The vtable gap methods are placeholders that hold the slots of the members
 * left out, so each declared member lines up with its real COM slot.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace IWshRuntimeLibrary
{
    [ComImport()]
    [DefaultMember("FullName")]
    [TypeIdentifier()]
    [Guid("F935DC23-1CF0-11D0-ADB9-00C04FD58A0B")]
    public interface IWshShortcut
    {
        /// <summary>
        /// The name form _VtblGap{n}_{count} tells the runtime to skip 7 slots, so renaming,
        /// removing or reordering these gaps would route calls to the wrong COM methods.
        /// </summary>
        [SpecialName]
        void _VtblGap1_7();

        string IconLocation {
            [DispId(1003)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1003)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [SpecialName]
        void _VtblGap2_1();

        string TargetPath {
            [DispId(1005)]
            [return: MarshalAs(UnmanagedType.BStr)]
            get;
            [DispId(1005)]
            [param: In()]
            [param: MarshalAs(UnmanagedType.BStr)]
            set;
        }

        [SpecialName]
        void _VtblGap3_5();

        /// <summary>
        /// Save is the call that writes the shortcut's property values to the shortcut file.
        /// </summary>
        [DispId(2001)]
        void Save();
    }
}
