/*
 * A command-line front end that sends each command through a Communicator and prints the response.
 * It handles either the given arguments once or an interactive read loop that ends on "exit". A
 * named mutex limits it to one running instance, and a second instance exits at once with
 * OPERATION_FORBIDDEN. The Fenvivia.Common facades get their implementations before arguments are
 * cleaned or anything is sent. Console close, Ctrl+C and shutdown events ask the communicator
 * whether closing is allowed. Any non-success exit code is written to standard error.
 */
using System;
using System.Linq;
using System.Threading;
using Rentevia.UI.CLI.Messaging;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common;
using Fenvivia.Common.Assertions;
using Fenvivia.Common.Helpers;
using Fenvivia.Common.IO;
using Fenvivia.Common.Logging;
using Console = System.Console;
using Path = Fenvivia.Common.IO.Path;

namespace Rentevia.UI.CLI
{
    public class Program
    {
        public const string Name = "Rentevia-CLI";
        private const string Unique = "{444BFF1D-6503-4759-BB7C-5539A722A205}";

        /// <summary>
        /// Held in a static field so the owned mutex stays reachable for the whole process
        /// lifetime.
        /// </summary>
        private static volatile Mutex _mutex;

        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once InconsistentNaming
        internal static int Main(string[] args)
        {
            var isNew = false;
            // createdNew is false when a mutex of this name already exists, which is how a running
            // instance is detected.
            _mutex = new Mutex(initiallyOwned: true, name: Name, createdNew: out isNew);

            if (!isNew)
            {
                Console.Error.WriteLine($"Only one instance of {Name} is allowed!" + $"\nAnother instance of {Name} is already running..");
                Environment.ExitCode = (int)Signals.ExitCode.OPERATION_FORBIDDEN;

                ExitCodeToErrorOut();
                return Environment.ExitCode;
            }

            Assert.Implementation = new AssertionImpl();
            Directory.Implementation = new DirectoryImpl();
            File.Implementation = new FileImpl();
            EnvironmentUtils.Implementation = new EnvironmentUtilsImpl();
            Path.Implementation = new PathImpl();

            // "CleanseArgs" removes the first token passed if it is empty or names the calling program itself.
            var arguments = CommandLineUtils.CleanseArgs(args, $"{Name}.exe");

            var communicator = new Communicator();
            // Each handler sets AbortProgramTermination to the negation of NotifyAndCheckCanClose,
            // so termination proceeds only when the communicator agrees.
            ConsoleEventHooker.Closed += (sender, eventArgs) => eventArgs.AbortProgramTermination = !communicator.NotifyAndCheckCanClose();
            ConsoleEventHooker.CtrlC += (sender, eventArgs) => eventArgs.AbortProgramTermination = !communicator.NotifyAndCheckCanClose();
            ConsoleEventHooker.Shutdown += (sender, eventArgs) => eventArgs.AbortProgramTermination = !communicator.NotifyAndCheckCanClose();

            // Handle non-interactive
            if (arguments.Any())
            {
                // All arguments are rejoined into one command line, e.g. {"set", "a b"} is sent
                // as: set "a b".
                communicator.SendAndPrintResponse(ArgsToString(arguments));
                ExitCodeToErrorOut();
                return Environment.ExitCode;
            }

            // Run interactive
            communicator.SendAndPrintResponse("help");

            Console.WriteLine(String.Join(Environment.NewLine, StringUtils.SplitStringHumanReadable(
                $"\nInteractive Mode. Enter \"exit\" to exit {Name} (Rentevia will not terminate)", 80, "\\s\\(", -1)));

            while (true)
            {
                // Reset before every prompt so a failed command's code does not carry over to the
                // next command.
                Environment.ExitCode = (int)Signals.ExitCode.SUCCESS;
                Console.Write("\n>>> ");
                var input = Console.ReadLine();

                // Empty input re-prompts without sending anything.
                if (String.IsNullOrEmpty(input))
                    continue;

                // Compared case-insensitively, so "EXIT" also ends the loop.
                if (input.CaseInsensitiveEquals("exit"))
                    break;

                communicator.SendAndPrintResponse(input);
            }

            ExitCodeToErrorOut();
            return Environment.ExitCode;
        }

        /// <summary>
        /// Appends the ExitCode name in parentheses when the value has one, e.g. 3 prints "EXIT
        /// CODE: 3 (OPERATION_FORBIDDEN)". Enum.GetName returns null for an unnamed value, so then
        /// only the number is printed.
        /// </summary>
        private static void PrintExitCode()
        {
            Console.Write($"\nEXIT CODE: {Environment.ExitCode}");
            var signalString = Enum.GetName(typeof(Signals.ExitCode), (Signals.ExitCode)Environment.ExitCode);
            Console.WriteLine(String.IsNullOrEmpty(signalString) ? String.Empty : $" ({signalString})");
        }

        /// <summary>
        /// Only arguments containing a space are quoted, with CR, LF and double quotes
        /// backslash-escaped inside them, e.g. he said "hi" becomes "he said \"hi\"".
        /// </summary>
        private static string ArgsToString(string[] args)
        {
            return String.Join(" ", args.Select(
                arg =>
                {
                    if (!arg.Contains(" "))
                        return arg;

                    var replaced = arg;
                    replaced = replaced.Replace("\r", "\\r");
                    replaced = replaced.Replace("\n", "\\n");
                    replaced = replaced.Replace("\"", "\\\"");

                    return $"\"{replaced}\"";
                }));
        }

        /// <summary>
        /// Writes nothing on SUCCESS. Otherwise it writes the ExitCode name, or the bare number
        /// when the value has no name, e.g. 6.
        /// </summary>
        private static void ExitCodeToErrorOut()
        {
            if (Environment.ExitCode == (int)Signals.ExitCode.SUCCESS)
                return;

            var exitCodeString = Enum.GetName(typeof(Signals.ExitCode), (Signals.ExitCode)Environment.ExitCode);
            if (String.IsNullOrEmpty(exitCodeString))
            {
                Console.Error.WriteLine(Environment.ExitCode);
                return;
            }

            Console.Error.WriteLine(exitCodeString);
        }
    }
}
