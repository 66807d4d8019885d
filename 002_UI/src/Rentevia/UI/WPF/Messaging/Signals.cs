/*
 * Builds and parses text signals made of "Signal", the Signal member name and an optional exit
 * code, e.g. SignalEOC or SignalEOC4. It also provides a lazily created shared client for the
 * signal pipe.
 */
using System;
using System.Linq;
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.UI.WPF.Messaging
{
    public static class Signals
    {
        public enum ExitCode
        {
            SUCCESS = 0,
            UNKNOWN_ERROR = 1,
            UNHANDLED_EXCEPTION = 2,
            OPERATION_FORBIDDEN = 3,
            ABORTED = 4,
            SYNTAX_ERROR = 5,
            INVALID_PROGRAM_STATE = 7
        }

        /// <summary>
        /// Every signal name with its prefix, e.g. "SignalEOC". SignalAwareConsole hides output
        /// beginning with any of these.
        /// </summary>
        public static string[] All { get; } = Enum.GetNames(typeof (Signal)).Select(it => "Signal" + it).ToArray();

        public static int GetExitCode(string message, Signal signal)
        {
            try
            {
                var name = GetName(signal);
                // An exact name gives 0. Otherwise the suffix is parsed, e.g. "SignalEOC4" gives
                // 4. A null message, a shorter message, or a non-numeric suffix throws and ends in
                // the catch, which returns 1.
                return message == name ? 0 : Convert.ToInt32(message.Substring(name.Length));
            }
            catch
            {
                return 1;
            }
        }

        public static string Create(Signal signal)
        {
            return Create(signal, ExitCode.SUCCESS);
        }

        public static string Create(Signal signal, int exitCode)
        {
            // Zero is omitted, so success is the bare name, which GetExitCode reads back as 0.
            return exitCode == 0 ? GetName(signal) : GetName(signal) + exitCode;
        }

        public static string Create(Signal signal, ExitCode exitCode)
        {
            return Create(signal, (int)exitCode);
        }

        public static bool IsSignal(string message, Signal signal)
        {
            // A prefix match, so a suffixed exit code still matches. It also means
            // "SignalCheckIsBusyTrue" counts as CheckIsBusy.
            return message.StartsWith(GetName(signal));
        }

        private static string GetName(Signal signal)
        {
            return $"Signal{Enum.GetName(typeof(Signal), signal)}";
        }
    }

    /// <summary>
    /// Client for the signal pipe that RenteviaPipeSignalServer serves. The shared instance is
    /// created on first access.
    /// </summary>
    public class RenteviaPipeSignalClient : PipeClient
    {
        /// <summary>
        /// Created on the first Instance access and reused afterwards.
        /// </summary>
        private static RenteviaPipeSignalClient _instance;

        // ReSharper disable once InconsistentNaming
        public static RenteviaPipeSignalClient Instance => _instance ?? (_instance = new RenteviaPipeSignalClient());

        /// <summary>
        /// Private, so Instance is the only way to get a client. The pipe name is a hash of a fixed
        /// string.
        /// </summary>
        private RenteviaPipeSignalClient()
            : base(HashHelper.HashString(@"E71BDB8D-A674-454F-885E-3E15BD0DF23C::Signal"))
        {
        }
    }
}
