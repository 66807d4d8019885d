using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Fenvivia.Common.Logging;
using ManyConsole;
using Rentevia.Common;
using Rentevia.UI.WPF.CommandLine.Commands;
using Rentevia.UI.WPF.CommandLine.Commands.Abstract.Interfaces;
using Rentevia.UI.WPF.Messaging;
using ConsoleCommandDispatcher = ManyConsole.ConsoleCommandDispatcher<Rentevia.UI.WPF.CommandLine.CommandResult, Rentevia.UI.WPF.CommandLine.CommandSettings>;
using IConsoleCommand = ManyConsole.IConsoleCommand<Rentevia.UI.WPF.CommandLine.CommandResult, Rentevia.UI.WPF.CommandLine.CommandSettings>;

namespace Rentevia.UI.WPF.CommandLine
{
    /// <summary>
    /// Runs the command lines that Rentevia-CLI sends over the app pipe (RenteviaPipeAppServer)
    /// with the commands of this program. The output goes to the CLI's reply pipe named by
    /// --stdout (else to the given writer) and ends with the end-of-command signal carrying the
    /// exit code. ServicesHolder creates the one instance (ServicesHolder.CommandLineService).
    /// </summary>
    public class CommandLineParser
    {
        /// <summary>
        /// The commands that change settings, the account or files: their command lines are traced.
        /// </summary>
        public static readonly string[] Mutators =
        {
            "sign-in", "signin", "custom-settings-path", "advanced", "account", "group", "encrypt", "decrypt", "health", "permissions", "share_public_link"
        };

        private readonly ConcurrentDictionary<CancellationTokenSource, bool> _runningCommands = new ConcurrentDictionary<CancellationTokenSource, bool>();

        /// <summary>
        /// Raised by the quit command (q|quit) and after a command that ends the program; the
        /// program ends itself on it.
        /// </summary>
        public event EventHandler QuitRequested;

        /// <summary>
        /// Dispatches one command line; the output goes to the --stdout pipe, else to console.
        /// Only the command line the program was started with (firstInstanceRun) may end it.
        /// </summary>
        public void DispatchCommandFromPipe(string[] args, bool globallyDisableTraceCommandAfterParse, TextWriter console, bool firstInstanceRun = false)
        {
            if (StdoutPreparsingHelper.TryParseStdOut(args, out var arguments, out var stdOut))
            {
                console = stdOut;
                args = arguments;
            }

            var exitCode = Dispatch(args, globallyDisableTraceCommandAfterParse, console, firstInstanceRun);
            console.Write(Signals.Create(Signal.EOC, exitCode));
        }

        /// <summary>
        /// The command line the program was started with: Rentevia-CLI starts it with "start" (or
        /// the command it could not send) and its reply pipe. The pipe gets the started signal,
        /// then the command's output.
        /// </summary>
        public void DispatchStartArguments(string[] args)
        {
            if (!StdoutPreparsingHelper.TryParseStdOut(args, out var arguments, out var stdOut))
                return;

            stdOut.Write(Signals.Create(Signal.RenteviaStarted));
            if (arguments.Any() && arguments[0] != CommandName.Start)
                DispatchCommandFromPipe(args, false, stdOut, true);
        }

        /// <summary>
        /// Cancels the commands that run (the CLI's Ctrl+C, through RenteviaPipeSignalServer).
        /// </summary>
        public void AbortLongRunningCommands()
        {
            foreach (var cancellationTokenSource in _runningCommands.Keys)
            {
                cancellationTokenSource.Cancel();
            }
        }

        private Signals.ExitCode Dispatch(string[] args, bool globallyDisableTraceCommandAfterParse, TextWriter console, bool firstInstanceRun)
        {
            if (args.Length > 0 && CommandName.Quit.Split('|').Contains(args[0]))
            {
                QuitRequested?.Invoke(this, EventArgs.Empty);
                return Signals.ExitCode.SUCCESS;
            }

            var cancellationTokenSource = new CancellationTokenSource();
            _runningCommands[cancellationTokenSource] = true;
            try
            {
                // New instances each time: a command keeps its options.
                var commands = ReflectionUtils.GetInstancesOfType<IConsoleCommand>().ToList();
                var command = commands.FirstOrDefault(it => args.Length > 0 && it.Command.Split('|').Contains(args[0]));
                var settings = new CommandSettings(console, true, globallyDisableTraceCommandAfterParse, false, false, default, default, cancellationTokenSource);
                var result = ConsoleCommandDispatcher.DispatchCommand(commands, args, settings);

                // Traced after the parse, which tells the arguments to mask (a password).
                if (command is ILoggableCommand loggable && !globallyDisableTraceCommandAfterParse)
                {
                    Log.CLI.Info(string.Join(" ", args.Select(arg => loggable.SensitiveArguments.Contains(arg) ? "***" : arg)));
                }
                if (result.QuitRenteviaAfterCommand && firstInstanceRun)
                    QuitRequested?.Invoke(this, EventArgs.Empty);

                // ManyConsole answers an unknown command or option and wrong arguments with -1.
                return result.ExitCode < 0 ? Signals.ExitCode.SYNTAX_ERROR : (Signals.ExitCode)result.ExitCode;
            }
            catch (Exception e)
            {
                Log.CLI.Error(e);
                console.WriteLine(e.Message);
                return Signals.ExitCode.UNHANDLED_EXCEPTION;
            }
            finally
            {
                _runningCommands.TryRemove(cancellationTokenSource, out _);
            }
        }
    }
}
