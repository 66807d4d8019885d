/*
 * Access-right bits in a uint flags enum, with single bits listed beside composite masks made by
 * OR-ing them.
 */
using System;

namespace Fenvivia.Common.IO
{
    [Flags]
    public enum FileSystemRights : uint
    {
        /// <summary>
        /// Read 0x12_0089 | Write 0x12_0116 gives ReadWrite 0x12_019F; adding Delete 0x1_0000 gives
        /// ReadWriteDelete, and adding ExecuteFile 0x20 to that gives Modify 0x13_01BF.
        /// </summary>
        Read = 0x12_0089,
        Write = 0x12_0116,
        ReadAndExecute = 0x12_00A9,
        Modify = 0x13_01BF,
        /// <summary>
        /// Some pairs share a value, such as ReadData and ListDirectory at 0x1, so ToString on 0x1
        /// may show either name.
        /// </summary>
        ReadData = 0x1,
        ListDirectory = 0x1,
        WriteData = 0x2,
        CreateFiles = 0x2,
        AppendData = 0x4,
        CreateDirectories = 0x4,
        ReadExtendedAttributes = 0x8,
        WriteExtendedAttributes = 0x10,
        ExecuteFile = 0x20,
        Traverse = 0x20,
        DeleteSubdirectoriesAndFiles = 0x40,
        ReadAttributes = 0x80,
        WriteAttributes = 0x100,
        Delete = 0x1_0000,
        ReadPermissions = 0x2_0000,
        ChangePermissions = 0x4_0000,
        TakeOwnership = 0x8_0000,
        Synchronize = 0x10_0000,
        FullControl = 0x1F_01FF,
        SystemSecurity = 0x100_0000,
        ReadWrite = 0x12_019F,
        ReadWriteDelete = 0x13_019F
    }
}
