/*
 * Picks a ConsoleOperation subclass from the leading switch of a command string: Create gets a
 * poll operation, Select gets a wait operation, and anything else gets a ProcessRunner.
 */
using System.Linq;
using Rentevia.UI.WPF.CommandLine.Commands;

public static class RunnerFactory
{
    #region public static methods

    public static ConsoleOperation CreateRunner(string arguments)
    {
        ConsoleOperation runner;

        switch (GetArgument(arguments))
        {
            case CommandName.Create:
                runner = new CommandLinePollOperation(arguments);
                break;
            case CommandName.Select:
                runner = new CommandLineWaitOperation(arguments);
                break;
            default:
                runner = new ProcessRunner(arguments);
                break;
        }

        return runner;
    }

    #endregion

    #region private static methods

    private static string GetArgument(string arguments)
    {
        // Null or blank input has no switch and falls through to ProcessRunner.
        if (string.IsNullOrWhiteSpace(arguments))
            return null;

        var knownArguments = CommandName.Values;

        var knownArgumentsKeysAndValues = knownArguments.Select(x => new[] { $"-{x}", $"/{x}" }).ToArray();

        var knownArgumentsIndex = -1;
        for (var i = 0; i < knownArgumentsKeysAndValues.Length; i++)
        {
            // Each name matches with a leading - or /, case-sensitively and as a prefix: '
            // /Create x' trims to '/Create x' and returns Create, and the first match in Values
            // order wins.
            if (knownArgumentsKeysAndValues[i].Any(arguments.Trim().StartsWith))
            {
                knownArgumentsIndex = i;
                break;
            }
        }

        if (knownArgumentsIndex != -1)
            return knownArguments[knownArgumentsIndex];

        return null;
    }

    #endregion
}
