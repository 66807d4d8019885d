// Stand-in for ManyConsole (console command framework, in the generic form this code uses; not
// served): a command names itself and its options, the dispatcher picks it by name, parses the
// options through Mono.Options and runs it. Only the members the code calls.
using System;
using System.IO;
using Mono.Options;

namespace ManyConsole
{
    public interface ICommandResult
    {
        int ExitCode { get; set; }
    }

    public interface ICommandSettings
    {
        TextWriter ConsoleOut { get; set; }
    }

    public class DefaultCommandSettings : ICommandSettings
    {
        public TextWriter ConsoleOut { get; set; }
    }

    public interface IConsoleCommand<TResult, TSettings>
        where TResult : ICommandResult, new()
        where TSettings : ICommandSettings, new()
    {
        /// <summary>The command's name; alternatives are separated by "|", e.g. "sign-in|signin".</summary>
        string Command { get; }

        string OneLineDescription { get; }

        OptionSet Options { get; }

        /// <summary>How many arguments must remain after the options; null allows any number.</summary>
        int? RemainingArgumentsCount { get; }

        string RemainingArgumentsHelpText { get; }

        TResult Run(string[] remainingArguments, ref TSettings settings);
    }

    public abstract class ConsoleCommand<TResult, TSettings> : IConsoleCommand<TResult, TSettings>
        where TResult : ICommandResult, new()
        where TSettings : ICommandSettings, new()
    {
        protected ConsoleCommand()
        {
            Options = new OptionSet();
            RemainingArgumentsCount = 0;
            RemainingArgumentsHelpText = string.Empty;
        }

        public string Command { get; private set; }

        public string OneLineDescription { get; private set; }

        public OptionSet Options { get; }

        public int? RemainingArgumentsCount { get; private set; }

        public string RemainingArgumentsHelpText { get; private set; }

        public ConsoleCommand<TResult, TSettings> IsCommand(string command, string oneLineDescription = "")
        {
            Command = command;
            OneLineDescription = oneLineDescription;
            return this;
        }

        public ConsoleCommand<TResult, TSettings> HasOption(string prototype, string description, Action<string> action)
        {
            Options.Add(prototype, description, action);
            return this;
        }

        public ConsoleCommand<TResult, TSettings> HasOption<T>(string prototype, string description, Action<T> action)
        {
            Options.Add(prototype, description, action);
            return this;
        }

        public ConsoleCommand<TResult, TSettings> HasAdditionalArguments(int? count = 0, string helpText = "")
        {
            RemainingArgumentsCount = count;
            RemainingArgumentsHelpText = helpText;
            return this;
        }

        public ConsoleCommand<TResult, TSettings> AllowsAnyAdditionalArguments(string helpText = "")
        {
            return HasAdditionalArguments(null, helpText);
        }

        public abstract TResult Run(string[] remainingArguments, ref TSettings settings);
    }
}
