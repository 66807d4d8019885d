using System;
using System.ComponentModel;

namespace Fenvivia.Common.Net45.Helpers
{
    public static partial class NativeMethods
    {
        /// <summary>
        /// The Win32 error code that an exception carries: the native code of a Win32Exception, or
        /// the code part of an HRESULT of the Win32 facility (0x8007xxxx).
        /// </summary>
        public static uint GetCodeFromException(Exception e)
        {
            if (e is Win32Exception win32Exception)
            {
                return (uint) win32Exception.NativeErrorCode;
            }

            var hresult = (uint) e.HResult;
            return (hresult & 0xFFFF0000) == 0x80070000 ? hresult & 0xFFFF : hresult;
        }
    }
}
