/*
 * Callback info pairing the user context pointer with a 64-bit handle value fixed at construction.
 */
using System;

namespace Rentevia.FileSystem
{
    public class CBHandleInfo : CBInfo
    {
        public CBHandleInfo(long handleInfo, IntPtr context) : base(context)
        {
            _handleInfo = handleInfo;
        }

        private readonly long _handleInfo;
        public long HandleInfo => _handleInfo;
    }
}
