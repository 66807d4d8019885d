using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// The values match the native file attribute constants, including the cloud placeholder
    /// states (Pinned, Unpinned, RecallOnOpen, RecallOnDataAccess) that System.IO.FileAttributes
    /// does not name.
    /// </summary>
    [Flags]
    public enum FileAttributes : uint
    {
        None = 0x0,
        ReadOnly = 0x0000_0001,
        Hidden = 0x0000_0002,
        System = 0x0000_0004,
        Directory = 0x0000_0010,
        Normal = 0x0000_0080,
        ReparsePoint = 0x0000_0400,
        Compressed = 0x0000_0800,
        Offline = 0x0000_1000,
        NotContentIndexed = 0x0000_2000,
        Encrypted = 0x0000_4000,
        RecallOnOpen = 0x0004_0000,
        Pinned = 0x0008_0000,
        Unpinned = 0x0010_0000,
        RecallOnDataAccess = 0x0040_0000,
    }
}
