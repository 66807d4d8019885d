/*
 * Single-bit move options from 0x01 to 0x20, combined with |; there is no zero member, so "no
 * options" is (MoveFileOptions)0.
 */
using System;

namespace Fenvivia.Common.IO
{
    // http://msdn.microsoft.com/en-us/library/windows/desktop/aa365240%28v=vs.85%29.aspx
    [Flags]
    public enum MoveFileOptions
    {
        ReplaceExisting = 0x01,
        CopyAllowed = 0x02,
        DelayUntilReboot = 0x04,
        WriteThrough = 0x08,
        CreateHardlink = 0x10,
        FailIfNotTrackable = 0x20,
    }
}
