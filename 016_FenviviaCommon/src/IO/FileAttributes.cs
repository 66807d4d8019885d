using System;

namespace Fenvivia.Common.IO
{
    /// <summary>
    /// File attributes with the values Windows uses (FILE_ATTRIBUTE_*).
    /// </summary>
    [Flags]
    public enum FileAttributes
    {
        None = 0,
        ReadOnly = 0x1,
        Hidden = 0x2,
        System = 0x4,
        Directory = 0x10,
        Archive = 0x20,
        Normal = 0x80,
        ReparsePoint = 0x400,
        Offline = 0x1000,
        NotContentIndexed = 0x2000,
        Encrypted = 0x4000,
        Unpinned = 0x100000
    }
}
