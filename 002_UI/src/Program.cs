/*
 * Command-line entry that allows one instance at a time. With arguments it runs them as a single
 * command; with none it shows help and reads commands interactively until exit. Each command goes
 * to one CommandHost, and any non-success exit code is printed by name before returning.
 */
using System;
using System.Linq;
using System.Threading;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common;
using Fenvivia.Common.Helpers;
using static Rentevia.UI.WPF.CommandLine.KnownArguments;

public sealed partial class CommandEntry
{
    #region static fields

    /// <summary>
    /// The field is static so the named mutex stays referenced, and held, for the whole process
    /// lifetime.
    /// </summary>
    private static volatile Mutex _firstInstanceMutex;

    #endregion

    #region internal static methods

    internal static int RunCommandLine(string[] args)
    {
        var context = new RunContext();

        _firstInstanceMutex = new Mutex(true, "B13B15BE-4558-440A-8643-4BD9CC46B5EB", out var firstInstanceMutexAcquired);
        // The mutex is already owned elsewhere, so this run ends with exit code 3 without running
        // anything.
        if (!firstInstanceMutexAcquired)
        {
            Console.Error.WriteLine(Texts.AnotherInstanceOfRenteviaCommandLineToolIsAlreadyRunning);
            Environment.ExitCode = 3;

            OutputMeaningOfExitCode();
            return Environment.ExitCode;
        }

        // Since `-Create` and `-Select` args have optional values which may have a space (which would normally be grouped as one arg),
        // we need to check these args and split their values if necessary.
        var args2 = CommandLineUtils.CleanseArgs(args, FolderSeparator);

        context.runner = new CommandHost();
        // Console close, Ctrl+C and shutdown are routed to the context, which holds the host.
        ConsoleCtrlEvents.AddCloseHandler(new SignalEventHandler(context.OnClose));
        ConsoleCtrlEvents.AddCtrlCHandler(new SignalEventHandler(context.OnCtrlC));
        ConsoleCtrlEvents.AddShutdownHandler(new SignalEventHandler(context.OnShutdown));

        if (args2.Any())
        {
            // The arguments are joined back into one string for the runner, and only one command
            // runs in this mode.
            context.runner.Run(JoinArgs(args2));

            OutputMeaningOfExitCode();
            return Environment.ExitCode;
        }

        context.runner.Run(Help);
        // The usage text is wrapped to 80 columns.
        Console.WriteLine(string.Join(Environment.NewLine, StringUtils.SplitStringHumanReadable(Texts.UsageBeginning, 80, Support.CommandNameArguments(Help), -1)));

        while (true) // Process multiple commands
        {
            // The code is reset at each prompt, so each command's exit code is judged on its own.
            Environment.ExitCode = (int)Signals.ExitCode.Success;

            // State: Receive message
            Console.Write(Texts.EnterCommandOrExitToQuit);
            var message = Console.ReadLine();

            if (!string.IsNullOrEmpty(message))
            {
                if (message.CaseInsensitiveEquals(Exit))
                    break;

                // State: Send command
                context.runner.Run(message);
            }
        }

        OutputMeaningOfExitCode();
        return Environment.ExitCode;
    }

    #endregion

    #region private static methods

    /// <summary>
    /// Elements containing Space are wrapped in QuotationMark so they stay one value when the
    /// string is split again.
    /// </summary>
    private static string JoinArgs(string[] args)
    {
        return string.Join(Space, args.Select(x => x.Contains(Space) ? $"{QuotationMark}{x}{QuotationMark}" : x));
    }

    private static void OutputMeaningOfExitCode()
    {
        // Report success by not reporting it explicitly
        if (Environment.ExitCode == (int)Signals.ExitCode.Success)
        {
            return;
        }

        // Enum.GetName returns null for a value with no ExitCode member, so such codes are printed
        // as numbers.
        var exitCodeName = Enum.GetName(typeof(Signals.ExitCode), (Signals.ExitCode)Environment.ExitCode);
        if (string.IsNullOrEmpty(exitCodeName))
        {
            Console.Error.WriteLine(Environment.ExitCode);
            return;
        }

        Console.Error.WriteLine(exitCodeName);
    }

    #endregion

    #region nested types

    private sealed partial class RunContext
    {
        public CommandHost runner;
    }

    #endregion
}
