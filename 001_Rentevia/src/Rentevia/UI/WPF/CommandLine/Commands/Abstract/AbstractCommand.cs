using System;
using System.ComponentModel;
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
    public abstract partial class AbstractCommand<T> : ConsoleCommand<CommandResult, CommandSettings> where T : IOptions, new()
    {
        private bool _requiresSubLevelArguments;

        private bool _anyOptionGiven;

        private bool _quitAfterRun;

        private int _sensitiveAdditionalArguments;

        protected T CommandOptions { get; } = new T();

        /// <summary>
        /// A hidden command (one that the shell extension sends) is listed by "help --all" only.
        /// </summary>
        public bool IsHidden { get; private set; }

        protected TextWriter Console { get; private set; }

        protected ExitCode ExitCode { get; set; }

        protected CommandSettings Settings { get; private set; }

        /// <summary>
        /// The command came from a second instance of the program (its start arguments), not from
        /// Rentevia-CLI.
        /// </summary>
        protected bool SecondInstance => Settings.InvokedBySecondInstance;

        /// <summary>
        /// The additional arguments of the run that are secret (a password): the traced command
        /// line shows them masked.
        /// </summary>
        public string[] SensitiveArguments { get; private set; } = new string[0];

        /// <summary>
        /// Cancelled when the user aborts the command (the CLI's Ctrl+C, RenteviaPipeSignalServer).
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource => Settings?.CancellationTokenSource ?? new CancellationTokenSource();

        protected T GetOptions() => CommandOptions;

        protected TOptions Option<TOptions>() where TOptions : T => (TOptions)CommandOptions;

        public abstract void RunCommand(string[] remainingArguments, T options);

        protected void IsCommand(string command, string oneLineDescription, bool hidden)
        {
            IsCommand(command, oneLineDescription);
            IsHidden = hidden;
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
        /// A hidden option (one that the shell extension adds) is left out of the command's help.
        /// </summary>
        protected void HasOption(string prototype, string description, Action<string> action, bool hidden)
        {
            AddOption(prototype, description, value =>
            {
                _anyOptionGiven = true;
                action(value);
            }, hidden);
        }

        protected void HasOption<TValue>(string prototype, string description, Action<TValue> action, bool hidden)
        {
            // Converted as Mono.Options converts a typed option's value.
            HasOption(prototype, description, value => action((TValue)TypeDescriptor.GetConverter(typeof(TValue)).ConvertFromString(value)), hidden);
        }

        /// <summary>
        /// The command does nothing without options or arguments: called so, it shows its help.
        /// </summary>
        protected void RequiresSubLevelArguments()
        {
            _requiresSubLevelArguments = true;
        }

        /// <summary>
        /// The last count additional arguments are secret (e.g. the password after the e-mail).
        /// </summary>
        protected void HasSensitiveAdditionalArguments(int count)
        {
            _sensitiveAdditionalArguments = count;
        }

        /// <summary>
        /// The program ends after the command when it was started with it (not when the running
        /// program is sent the command), unless a second instance of it sent the command.
        /// </summary>
        protected void QuitRenteviaAfterFirstInstanceCommandRun()
        {
            _quitAfterRun = true;
        }

        public override CommandResult Run(string[] remainingArguments, ref CommandSettings settings)
        {
            if (_requiresSubLevelArguments && !_anyOptionGiven && remainingArguments.Length == 0)
                throw new ConsoleHelpAsException("Options or arguments are required.");

            Settings = settings;
            SensitiveArguments = remainingArguments.Skip(remainingArguments.Length - _sensitiveAdditionalArguments).ToArray();
            Console = settings.ConsoleOut;
            ExitCode = ExitCode.SUCCESS;
            RunCommand(remainingArguments, CommandOptions);
            return new CommandResult { ExitCode = (int)ExitCode, QuitRenteviaAfterCommand = _quitAfterRun && !settings.InvokedBySecondInstance };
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

        /// <summary>
        /// Logs the message and the exception and shows the user the console message, if any.
        /// </summary>
        protected void LogCLIError(Exception exception, string message, string consoleMessage)
        {
            Log.CLI.Error(message);
            Log.CLI.Error(exception);
            if (consoleMessage != null)
                Console.WriteLine(consoleMessage);
            SetErrorExitCode();
        }

        private void SetErrorExitCode()
        {
            if (ExitCode == ExitCode.SUCCESS)
                ExitCode = ExitCode.UNKNOWN_ERROR;
        }
    }
}
