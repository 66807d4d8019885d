// Stand-in for ManyConsole.Internal (see ConsoleCommand.cs): the help text of a command and the
// exception that asks for it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace ManyConsole.Internal
{
    public class ConsoleHelpAsException : Exception
    {
        public ConsoleHelpAsException(string message) : base(message)
        {
        }
    }

    public static class ConsoleHelp
    {
        public static void ShowCommandHelp<TResult, TSettings>(IConsoleCommand<TResult, TSettings> command, TextWriter console)
            where TResult : ICommandResult, new()
            where TSettings : ICommandSettings, new()
        {
            console.WriteLine($"'{command.Command}' - {command.OneLineDescription}");
            console.WriteLine();
            console.WriteLine($"Expected usage: {command.Command.Split('|')[0]}{(command.Options.Count > 0 ? " <options>" : "")} {command.RemainingArgumentsHelpText}");
            if (command.Options.Count > 0)
            {
                console.WriteLine("<options> available:");
                command.Options.WriteOptionDescriptions(console);
            }
        }

        public static void ShowSummaryOfCommands<TResult, TSettings>(IEnumerable<IConsoleCommand<TResult, TSettings>> commands, TextWriter console)
            where TResult : ICommandResult, new()
            where TSettings : ICommandSettings, new()
        {
            console.WriteLine("Available commands are:");
            console.WriteLine();
            var list = commands.OrderBy(it => it.Command).ToList();
            var width = list.Select(it => it.Command.Length).DefaultIfEmpty(0).Max();
            foreach (var command in list)
            {
                console.WriteLine($"    {command.Command.PadRight(width)} - {command.OneLineDescription}");
            }

            console.WriteLine();
            console.WriteLine("    help <name> - For help with one of the above commands");
        }
    }
}
