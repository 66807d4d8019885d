/*
 * Bit flags for access mode; ReadWrite sets both the Read and Write bits.
 */
using System;

namespace Fenvivia.Common.IO
{
    [Flags]
    public enum FileAccess : uint
    {
        None = 0,
        Read = 1,
        Write = 2,
        ReadWrite = Read | Write,
    }
}
