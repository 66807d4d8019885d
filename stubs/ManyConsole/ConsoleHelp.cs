// Stand-in for ManyConsole.Internal (see ConsoleCommand.cs): the help text of a command and the
// exception that asks for it.
using System;
using System.IO;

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
    }
}
