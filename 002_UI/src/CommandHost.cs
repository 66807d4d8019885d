/*
 * Creates a runner for each command string and runs it; on failure it sets exit code 4 and writes
 * the pipe failure text to standard error.
 */
using System;
using Rentevia.UI.WPF.Messaging;

public sealed class CommandHost
{
    #region public instance methods

    public void Run(string arguments)
    {
        Runner = RunnerFactory.CreateRunner(arguments);

        if (Runner.Execute() == ConsoleOperation.OperationResult.Failed)
        {
            Environment.ExitCode = 4;
            Console.Error.WriteLine(MessengerDll.PipeClientRequestFailed);
        }
    }

    /// <summary>
    /// Run must come first to set Runner; while the runner is unfinished, each call polls it once.
    /// </summary>
    public bool IsRunnerReady()
    {
        if (Runner.IsFinished())
            return true;

        Runner.OnPoll();
        return false;
    }

    #endregion

    #region instance fields

    private ConsoleOperation Runner { get; set; }

    #endregion
}
