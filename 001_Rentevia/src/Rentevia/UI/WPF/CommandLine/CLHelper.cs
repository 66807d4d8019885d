/*
 * Maps a command-line flag's text to true, false or null, expands an option prototype such as
 * "v|verbose=" into readable switches, and builds a multi-line log text describing how an
 * invocation was handled. The three methods share no state and can be called in any order.
 */
using System;
using System.Linq;
using static Rentevia.UI.WPF.Messaging.Signals;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.CommandLine
{
    public static class CLHelper
    {
        /// <summary>
        /// Each list is split on '|' on every call, and input is lowercased before matching, so
        /// every entry must stay lowercase.
        /// </summary>
        public const string PositiveArgs = "enable|enabled|true|t|1|y|yes";
        public const string NegativeArgs = "disable|disabled|false|0|n|no";
        public const string NeutralArgs = "null|nil|undefined";

        /// <summary>
        /// Parse chosen flag, current possible args: "enable|enabled|true|t|1|y|yes | disable|disabled|false|0|n|no | null|nil|undefined"
        /// </summary>
        /// <param name="parsedFlag">string that should be parsed</param>
        /// <returns>if arg is positive: true; if arg is negative: false; if non or unknown args: null</returns>
        public static bool? ParseBooleanFlag(string parsedFlag)
        {
            // a flag given without a value counts as set
            if (parsedFlag == null)
                return true;

            // For example, "YES" becomes "yes" and returns true, while "Off" and "" match no list
            // and reach the warning.
            if (PositiveArgs.Split('|').Contains(parsedFlag.ToLowerInvariant()))
            {
                return true;
            } 
            
            if (NegativeArgs.Split('|').Contains(parsedFlag.ToLowerInvariant()))
            {
                return false;
            }
            
            if (NeutralArgs.Split('|').Contains(parsedFlag.ToLowerInvariant()))
            {
                return null;
            }
            
            // Unknown words return the same null as the neutral words and differ only by this
            // logged warning.
            Log.CLI.Warn("CLHelper\tInvalid argument passed to a boolean flag: {0}", parsedFlag);
            return null;
        }

        /*
         * Puts "-" or "--" in front of arguments and seperates them with "|" char
         */
        public static string FormatNDeskOptions(string optionPrototype)
        {
            // "h|help|?" gives "-h|--help|-?", and "v|verbose=" loses every trailing '=' or ':' to
            // give "-v|--verbose", while empty entries from "a||b" are dropped.
            return optionPrototype == null
                ? null
                : string.Join("|",
                    optionPrototype.Split(new[] {'|'}, StringSplitOptions.RemoveEmptyEntries)
                        .Select(s => s.TrimEnd(new[] {'=', ':'}))
                        .Select(it => it.Length == 1 ? string.Format("-{0}", it) : string.Format("--{0}", it)));
        }

        /// <summary>
        /// For example, ("Main", "start", true) gives "Main:\tstart\nSentViaPipe:
        /// True\tSecondInstance: [NOT SET]\t App State: [NOT SET]".
        /// </summary>
        public static string FormatCLILog(string callerName, string message, bool? sendViaPipe = null,
            bool? secondInstance= null, RenteviaAppState? state= null, string additionalArguments = null,
            ExitCode? exitCode = null)
        {
            const string notSet = "[NOT SET]";

            var completeString = callerName + ":\t" + message;
            const string stateString = "\nSentViaPipe: {0}\tSecondInstance: {1}\t App State: {2}";

            // The state line is always appended, with [NOT SET] for any null argument.
            completeString += string.Format(stateString,
                sendViaPipe.HasValue ? sendViaPipe.ToString() : notSet,
                secondInstance.HasValue ? secondInstance.ToString() : notSet,
                state.HasValue ? Enum.GetName(typeof(RenteviaAppState), state) : notSet);

            // An additionalArguments value that is only whitespace is skipped like null.
            if (!string.IsNullOrWhiteSpace(additionalArguments))
                completeString += string.Format("\nAdditional Arguments: \n{0}", additionalArguments);

            if(exitCode.HasValue)
                completeString += string.Format("\nExitCode: {0} ({1})", (int)exitCode.Value, Enum.GetName(typeof(ExitCode), exitCode));

            return completeString;
        } 
    }
}
