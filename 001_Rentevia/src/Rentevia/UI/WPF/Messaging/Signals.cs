/*
 * Builds and reads signal strings. A signal's prefix is a hashed fixed key followed by the
 * signal's enum name, and a decimal exit code may follow the prefix. GetExitCode reverses Create
 * and reads a bare prefix as 0.
 */
using System;
using System.Linq;
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.UI.WPF.Messaging
{
    public enum Signal
    {
        AbortCommand,
    }

    public static class Signals
    {
        public enum ExitCode
        {
            SUCCESS,
            UNKNOWN_ERROR,
            UNHANDLED_EXCEPTION,
            OPERATION_FORBIDDEN,
            ABORTED,
            SYNTAX_ERROR,
            INVALID_PROGRAM_STATE = 7,
        }

        /// <summary>
        /// All prefixes are computed once, in Signal declaration order.
        /// </summary>
        private static readonly string[] AllSignals = Enum.GetNames(typeof(Signal)).Select(name => Signal((Signal)Enum.Parse(typeof(Signal), name))).ToArray();

        public static int GetExitCode(string message, Signal signal)
        {
            try
            {
                var prefix = Signal(signal);

                var isPlainSignal = message == prefix;

                return isPlainSignal
                    ? 0
                    : Convert.ToInt32(message.Substring(prefix.Length)); // Remove prefix and interpret rest as exit code
            }
            catch
            {
                // Any failure, such as non-numeric text after the prefix, maps to UNKNOWN_ERROR
                // (1).
                return (int)ExitCode.UNKNOWN_ERROR;
            }
        }

        public static string Create(Signal signal) => Create(signal, ExitCode.SUCCESS);

        /// <summary>
        /// For example, exit code 4 gives the prefix followed by "4", while 0 gives the prefix
        /// alone.
        /// </summary>
        public static string Create(Signal signal, int exitCode)
        {
            return exitCode == (int) ExitCode.SUCCESS
                ? Signal(signal)
                : Signal(signal) + exitCode;
        }

        public static string Create(Signal signal, ExitCode exitCode) => Create(signal, (int) exitCode);

        public static bool IsSignal(string message, Signal signal)
        {
            // Matching is by prefix, so a message with an exit code appended still counts as that
            // signal.
            return message.StartsWith(Signal(signal));
        }

        private static string Signal(Signal signal) => HashHelper.HashString(@"36159AD5-9BC2-4008-B8DF-7A1AC51259BA::Signal::") + Enum.GetName(typeof(Signal), signal);

        public static string[] All => AllSignals;
    }
}
