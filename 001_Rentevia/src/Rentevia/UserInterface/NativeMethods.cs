using System;
using System.Runtime.InteropServices;

namespace Rentevia.UserInterface
{
    /// <summary>
    /// The message data that another process sends the hidden window with WM_COPYDATA (user32).
    /// </summary>
    internal static class NativeMethods
    {
        [StructLayout(LayoutKind.Sequential)]
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            public IntPtr lpData;
        }
    }
}
