/*
 * Open flags for files, each a single high bit of a uint, combined with | into one mask; None is
 * 0.
 */
using System;

namespace Fenvivia.Common.IO
{
    [Flags]
    public enum FileFlags : uint
    {
        BackupSemantics = 0x0200_0000,
        DeleteOnClose = 0x0400_0000,
        NoBuffering = 0x2000_0000,
        None = 0x0,
        OpenNoRecall = 0x0010_0000,
        OpenReparsePoint = 0x0020_0000,
        Overlapped = 0x4000_0000,
        PosixSemantics = 0x0100_0000,
        RandomAccess = 0x1000_0000,
        SessionAware = 0x0080_0000,
        SequentialScan = 0x0800_0000,
        /// <summary>
        /// 0x8000_0000 is larger than int.MaxValue, so this member compiles only because the enum's
        /// underlying type is uint.
        /// </summary>
        WriteThrough = 0x8000_0000,
    }
}
