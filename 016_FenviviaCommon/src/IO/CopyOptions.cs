using System;

namespace Fenvivia.Common.IO
{
    // http://msdn.microsoft.com/en-us/library/windows/desktop/aa363852%28v=vs.85%29.aspx
    [Flags]
    public enum CopyOptions
    {
        None = 0x0,
        FailIfExists = 0x01,
        Restartable = 0x02,
        OpenSourceForWrite = 0x04,
        AllowDecryptedDestination = 0x08,
        CopySymbolicLink = 0x0800,
        NoBuffering = 0x1000,
    }
}
