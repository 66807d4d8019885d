// Stand-in for ManyConsole's dispatcher (see ConsoleCommand.cs): picks the command named by the
// first argument, parses the rest through the command's Mono.Options set and runs it. A parse
// error or a wrong number of remaining arguments is written with the command's help to the
// console, and the result carries exit code -1, as ManyConsole returns.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ManyConsole.Internal;
using Mono.Options;

namespace ManyConsole
{
    public static class ConsoleCommandDispatcher<TResult, TSettings>
        where TResult : ICommandResult, new()
        where TSettings : ICommandSettings, new()
    {
        public static TResult DispatchCommand(IConsoleCommand<TResult, TSettings> command, string[] arguments, TextWriter consoleOut)
        {
            return DispatchCommand(new[] { command }, arguments, consoleOut);
        }

        public static TResult DispatchCommand(IEnumerable<IConsoleCommand<TResult, TSettings>> commands, string[] arguments, TextWriter consoleOut)
        {
            return DispatchCommand(commands, arguments, new TSettings { ConsoleOut = consoleOut });
        }

        /// <summary>
        /// Without arguments, or with "help" alone, the summary of the commands is shown; "help
        /// COMMAND" shows the command's help.
        /// </summary>
        public static TResult DispatchCommand(IEnumerable<IConsoleCommand<TResult, TSettings>> commands, string[] arguments, TSettings settings)
        {
            var consoleOut = settings.ConsoleOut;
            var name = arguments.FirstOrDefault();
            if (name == null || string.Equals(name, "help", StringComparison.OrdinalIgnoreCase))
            {
                var helped = arguments.Length > 1 ? FindCommand(commands, arguments[1]) : null;
                if (helped != null)
                    ConsoleHelp.ShowCommandHelp(helped, consoleOut);
                else
                    ConsoleHelp.ShowSummaryOfCommands(commands, consoleOut);
                return new TResult();
            }

            var command = FindCommand(commands, name);
            if (command == null)
            {
                consoleOut.WriteLine($"Unknown command: {name}");
                return new TResult { ExitCode = -1 };
            }

            try
            {
                var remainingArguments = command.Options.Parse(arguments.Skip(1)).ToArray();
                if (command.RemainingArgumentsCount.HasValue && remainingArguments.Length != command.RemainingArgumentsCount.Value)
                {
                    throw new ConsoleHelpAsException(remainingArguments.Length > command.RemainingArgumentsCount.Value
                        ? $"Extra parameters specified: {string.Join(", ", remainingArguments.Skip(command.RemainingArgumentsCount.Value))}"
                        : $"Invalid number of arguments-- expected {command.RemainingArgumentsCount.Value - remainingArguments.Length} more.");
                }

                return command.Run(remainingArguments, ref settings);
            }
            catch (Exception e) when (e is OptionException || e is ConsoleHelpAsException)
            {
                consoleOut.WriteLine(e.Message);
                ConsoleHelp.ShowCommandHelp(command, consoleOut);
                return new TResult { ExitCode = -1 };
            }
        }

        private static IConsoleCommand<TResult, TSettings> FindCommand(IEnumerable<IConsoleCommand<TResult, TSettings>> commands, string name)
        {
            return commands.FirstOrDefault(it => it.Command.Split('|').Any(alias => string.Equals(alias, name, StringComparison.OrdinalIgnoreCase)));
        }
    }
}
