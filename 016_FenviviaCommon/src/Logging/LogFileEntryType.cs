/*
 * Log levels as distinct bits, combinable into masks; All is 1+2+4+8+16+32 = 63.
 */
using System;

namespace Fenvivia.Common.Logging
{
    [Flags]
    public enum LogFileEntryType
    {
        Verbose = 1 << 0,
        Info = 1 << 1,
        Warn = 1 << 2,
        Error = 1 << 3,
        Fatal = 1 << 4,
        FileOperationInfo = 1 << 5, 
        All = Verbose | Info | Warn | Error | Fatal | FileOperationInfo,
    }
}
