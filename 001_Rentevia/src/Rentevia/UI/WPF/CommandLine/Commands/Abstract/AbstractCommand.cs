using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Fenvivia.Common.Logging;
using ManyConsole;
using ManyConsole.Internal;
using static Rentevia.UI.WPF.Messaging.Signals;

namespace Rentevia.UI.WPF.CommandLine.Commands.Abstract
{
    /// <summary>
    /// Base of the commands that CommandLineParser dispatches. The option callbacks fill the
    /// command's options of type T; Run hands them to RunCommand and returns the exit code the
    /// command set (SUCCESS unless it set another).
    /// </summary>
    public abstract class AbstractCommand<T> : ConsoleCommand<CommandResult, CommandSettings> where T : IOptions, new()
    {
        private readonly List<string> _confidentialOptions = new List<string>();

        private bool _requiresSubLevelArguments;

        private bool _anyOptionGiven;

        protected T CommandOptions { get; } = new T();

        /// <summary>
        /// Whether the command needs a signed-in user (the third argument of IsCommand).
        /// </summary>
        public bool RequireUser { get; private set; }

        protected TextWriter Console { get; private set; }

        protected ExitCode ExitCode { get; set; }

        protected CommandSettings Settings { get; private set; }

        /// <summary>
        /// Cancelled when the user aborts the command (the CLI's Ctrl+C, RenteviaPipeSignalServer).
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource => Settings?.CancellationTokenSource ?? new CancellationTokenSource();

        protected T GetOptions() => CommandOptions;

        public abstract void RunCommand(string[] remainingArguments, T options);

        protected void IsCommand(string command, string oneLineDescription, bool requireUser)
        {
            IsCommand(command, oneLineDescription);
            RequireUser = requireUser;
        }

        protected new void HasOption(string prototype, string description, Action<string> action)
        {
            base.HasOption(prototype, description, value =>
            {
                _anyOptionGiven = true;
                action(value);
            });
        }

        protected new void HasOption<TValue>(string prototype, string description, Action<TValue> action)
        {
            base.HasOption<TValue>(prototype, description, value =>
            {
                _anyOptionGiven = true;
                action(value);
            });
        }

        /// <summary>
        /// A confidential option's value (e.g. a passphrase) is masked where the command line is logged.
        /// </summary>
        protected void HasOption(string prototype, string description, Action<string> action, bool confidential)
        {
            HasOption(prototype, description, action);
            if (confidential)
                _confidentialOptions.AddRange(prototype.TrimEnd('=', ':').Split('|'));
        }

        protected void HasOption<TValue>(string prototype, string description, Action<TValue> action, bool confidential)
        {
            HasOption(prototype, description, action);
            if (confidential)
                _confidentialOptions.AddRange(prototype.TrimEnd('=', ':').Split('|'));
        }

        /// <summary>
        /// The command does nothing without options or arguments: called so, it shows its help.
        /// </summary>
        protected void RequiresSubLevelArguments()
        {
            _requiresSubLevelArguments = true;
        }

        /// <summary>
        /// The command line as it may be logged (ILoggableCommand): confidential values are masked.
        /// </summary>
        public string ToLoggableString(IList<string> arguments)
        {
            return string.Join(" ", arguments.Select((argument, i) => i > 0 && IsConfidential(arguments[i - 1]) ? "***" : argument));
        }

        private bool IsConfidential(string argument)
        {
            return _confidentialOptions.Contains(argument.TrimStart('-', '/').Split('=', ':')[0]);
        }

        public override CommandResult Run(string[] remainingArguments, ref CommandSettings settings)
        {
            if (_requiresSubLevelArguments && !_anyOptionGiven && remainingArguments.Length == 0)
                throw new ConsoleHelpAsException("Options or arguments are required.");

            Settings = settings;
            Console = settings.ConsoleOut;
            ExitCode = ExitCode.SUCCESS;
            RunCommand(remainingArguments, CommandOptions);
            return new CommandResult { ExitCode = (int)ExitCode };
        }

        protected void LogCLIInfo(string message)
        {
            Log.CLI.Info(message);
        }

        protected void LogCLIWarn(string message, Exception exception = null)
        {
            Log.CLI.Warn(message);
            if (exception != null)
                Log.CLI.Warn(exception);
            Console.WriteLine(message);
        }

        protected void LogCLIError(string message)
        {
            LogCLIError(message, message);
        }

        /// <summary>
        /// Logs the message and shows the user the console message.
        /// </summary>
        protected void LogCLIError(string message, string consoleMessage)
        {
            Log.CLI.Error(message);
            Console.WriteLine(consoleMessage);
            SetErrorExitCode();
        }

        protected void LogCLIError(Exception exception, string message)
        {
            Log.CLI.Error(message);
            Log.CLI.Error(exception);
            Console.WriteLine($"{message}: {exception.Message}");
            SetErrorExitCode();
        }

        private void SetErrorExitCode()
        {
            if (ExitCode == ExitCode.SUCCESS)
                ExitCode = ExitCode.UNKNOWN_ERROR;
        }
    }
}
