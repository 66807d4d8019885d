/*
 * Share-mode bits: Read 1, Write 2 and Delete 4, with ReadWrite (3) and ReadWriteDelete (7) as
 * their ORs.
 */
using System;

namespace Fenvivia.Common.IO
{
    [Flags]
    public enum FileShare : uint
    {
        None = 0x000,
        Read = 0x001,
        Write = 0x002,
        Delete = 0x004,
        ReadWrite = 0x003,
        ReadWriteDelete = 0x007
    }
}
