/*
 * Command-line text helpers. They map yes/no-style words to a nullable boolean, drop a leading
 * program-name or empty token from an argument array, and split one string into tokens while
 * keeping double-quoted runs together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Rentevia.Core.Annotations;
using Fenvivia.Common;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine
{
    public static class CommandLineUtils
    {
        /// <summary>
        /// Pipe-separated word lists, split on '|' at each lookup and matched case-insensitively.
        /// </summary>
        public const string PositiveArgs = "enable|enabled|true|t|1|y|yes";
        public const string NegativeArgs = "disable|disabled|false|0|n|no";
        public const string NeutralArgs = "null|nil|undefined";

        public static bool? ParseBooleanFlag(string parsedFlag)
        {
            // A flag given without a value counts as set, so null yields true.
            if (parsedFlag == null)
                return true;

            if (PositiveArgs.Split('|').CaseInsensitiveContains(parsedFlag))
                return true;

            if (NegativeArgs.Split('|').CaseInsensitiveContains(parsedFlag))
                return false;

            if (NeutralArgs.Split('|').CaseInsensitiveContains(parsedFlag))
                return null;

            // Unrecognised words are logged and then treated like the neutral words, giving null.
            Log.CLI.Warn($"CommandLineUtils - Invalid argument passed to a boolean flag: {parsedFlag}");
            return null;
        }

        public static string[] CleanseArgs(string[] args, string defaultProcessName)
        {
            // The first token matches when it ends with the default executable name, the full path
            // of the running module, or the process name.
            var possibleProcessIdentifiers = new[] {
                defaultProcessName,
                Process.GetCurrentProcess().MainModule.FileName,
                Process.GetCurrentProcess().ProcessName
            };

            if (args.Any())
            {
                // At most the first token is removed, e.g. {"C:\x\Rentevia-CLI.exe", "help"}
                // becomes {"help"}. An empty first token is removed too, and an empty array is
                // returned unchanged.
                if (String.IsNullOrWhiteSpace(args.First()) || possibleProcessIdentifiers.Any(it => args.First().CaseInsensitiveEndsWith(it)))
                {
                    return args.Skip(1).ToArray();
                }
            }

            return args;
        }

        /// <summary>
        /// Splits a string (typically given as command line argument) into its tokens, respecting "-encoded strings (whitespaces only)
        /// </summary>
        [NotNull]
        public static List<string> SplitCommandLineArguments(string commandLineArguments)
        {
            var result = new List<string>();
            // Empty entries are dropped, so a run of spaces inside quotes collapses to one space,
            // e.g. "a  b" yields a b.
            var splitted = commandLineArguments.Split(new [] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            var stringToken = "";

            foreach (var token in splitted)
            {
                stringToken += token;

                // A token that opens a quote without closing it starts accumulating, with later
                // tokens appended after a space until one ends with a quote. For example, say
                // "hello world" gives [say, hello world]. If no closing quote follows, the
                // accumulated text is never added.
                if (stringToken.StartsWith("\"") && !stringToken.EndsWith("\""))
                {
                    stringToken += " ";
                    continue;
                }

                // Trim strips every leading and trailing double quote, not just one pair.
                result.Add(stringToken.Trim('"'));
                stringToken = "";
            }

            return result;
        }
    }
}
