/*
 * Callback info carrying only the user context pointer kept by CBInfo.
 */
using System;

namespace Rentevia.FileSystem
{
    public class CBEnumerationInfo : CBInfo
    {
        public CBEnumerationInfo(IntPtr context) : base(context)
        {
        }
    }
}
