/*
 * P/Invoke wrapper for attaching the process to a console; the parameterless overload passes -1,
 * which AttachConsole treats as the parent process.
 */
using System.Runtime.InteropServices;
using System.Security;

namespace Rentevia.UI.WPF.Helper
{
    [SuppressUnmanagedCodeSecurity]
    public static class ConsoleManager
    {
        private const string Kernel32_DllName = "kernel32.dll";

        [DllImport("Kernel32.dll")]
        public static extern bool AttachConsole(int processId);

        public static bool AttachConsole()
        {
            return AttachConsole(-1);
        }
    }
}
