// Stand-in for ManyConsole (console command framework, in the generic form this code uses; not
// served): a command names itself and its options, the dispatcher picks it by name, parses the
// options through Mono.Options and runs it. Only the members the code calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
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
            AddOption(prototype, description, action);
            return this;
        }

        public ConsoleCommand<TResult, TSettings> HasOption<T>(string prototype, string description, Action<T> action)
        {
            AddOption(prototype, description, value => action((T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromString(value)));
            return this;
        }

        private readonly Dictionary<string, (string Prototype, Action<string> Action)> _optionsByName = new Dictionary<string, (string, Action<string>)>();

        /// <summary>
        /// A name given twice, once taking a value ("name=") and once as a flag ("name"), is one
        /// option whose value is optional: with a value the first action runs, without the second.
        /// A short name that an earlier option already has stays with that option. A hidden option
        /// is left out of the help.
        /// </summary>
        protected void AddOption(string prototype, string description, Action<string> action, bool hidden = false)
        {
            var name = prototype.TrimEnd('=', ':');
            if (_optionsByName.TryGetValue(name, out var first))
            {
                var withValue = first.Prototype.EndsWith("=") ? first.Action : action;
                var withoutValue = first.Prototype.EndsWith("=") ? action : first.Action;
                Options.Remove(name.Split('|')[0]);
                Options.Add(name + ":", description, value => (value == null ? withoutValue : withValue)(value), hidden);
                return;
            }

            _optionsByName[name] = (prototype, action);
            var names = name.Split('|').Where(n => !Options.Contains(n));
            // An option without "=" may carry a value all the same ("--name=value"); given bare, its value is null.
            Options.Add(string.Join("|", names) + (prototype == name ? ":" : prototype.Substring(name.Length)), description, action, hidden);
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
