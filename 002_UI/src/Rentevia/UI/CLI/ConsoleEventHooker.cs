using System;
using System.Runtime.InteropServices;

namespace Rentevia.UI.CLI
{
    public class ConsoleEventArgs : EventArgs
    {
        /// <summary>
        /// Set by a handler to keep the program running after the event.
        /// </summary>
        public bool AbortProgramTermination { get; set; }
    }

    /// <summary>
    /// Raises the console's control events (Ctrl+C, closing the window, log-off and shutdown).
    /// Windows hands them to the handler registered with SetConsoleCtrlHandler; elsewhere only
    /// Ctrl+C reaches the program, through Console.CancelKeyPress.
    /// </summary>
    public static class ConsoleEventHooker
    {
        /// <summary>
        /// Kept in a static field so the delegate lives as long as Windows holds its pointer.
        /// </summary>
        private static readonly HandlerRoutine Handler = OnConsoleEvent;

        public static event ConsoleEventHandler CtrlC;
        public static event ConsoleEventHandler Closed;
        public static event ConsoleEventHandler Shutdown;

        static ConsoleEventHooker()
        {
            if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                SetConsoleCtrlHandler(Handler, true);
            else
                Console.CancelKeyPress += (sender, e) => e.Cancel = OnConsoleEvent(CtrlTypes.CTRL_C_EVENT);
        }

        /// <summary>
        /// Returns true when a handler keeps the program running; false lets it end.
        /// </summary>
        private static bool OnConsoleEvent(CtrlTypes ctrlType)
        {
            var eventArgs = new ConsoleEventArgs();
            switch (ctrlType)
            {
                case CtrlTypes.CTRL_C_EVENT:
                case CtrlTypes.CTRL_BREAK_EVENT:
                    CtrlC?.Invoke(null, eventArgs);
                    break;
                case CtrlTypes.CTRL_CLOSE_EVENT:
                    Closed?.Invoke(null, eventArgs);
                    break;
                case CtrlTypes.CTRL_LOGOFF_EVENT:
                case CtrlTypes.CTRL_SHUTDOWN_EVENT:
                    Shutdown?.Invoke(null, eventArgs);
                    break;
            }

            return eventArgs.AbortProgramTermination;
        }

        private delegate bool HandlerRoutine(CtrlTypes ctrlType);

        [DllImport("kernel32.dll")]
        private static extern bool SetConsoleCtrlHandler(HandlerRoutine handler, bool add);
    }
}
