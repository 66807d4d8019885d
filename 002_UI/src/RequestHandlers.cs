/*
 * FilteredConsoleWriter passes console output through except text that starts with a signal
 * prefix. ProcessRunner keeps an exitState that starts as Running. It moves to Succeeded on an
 * Exit signal. It moves to Failed on Cancel, when the GUI process exits first, or when no GUI
 * process is found. The base wait loop reads this state through CheckCondition.
 */
using System;
using System.Linq;
using System.Text;
using Rentevia.UI.WPF.Messaging;

public sealed class FilteredConsoleWriter : AbstractProxyTextWriter
{
    #region protected instance methods

    protected override void WriteLineProxy(string line = null)
    {
        // Don't print if it is a signal
        if (!Signals.All.Any(x => (line ?? string.Empty).StartsWith(x)))
            Console.WriteLine(line);
    }

    protected override void WriteProxy(string text = null)
    {
        // Don't print if it is a signal
        if (!Signals.All.Any(x => (text ?? string.Empty).StartsWith(x)))
            Console.Write(text);
    }

    #endregion

    #region instance properties

    public override Encoding Encoding => Console.OutputEncoding;

    #endregion
}

public sealed class ProcessRunner : ConsoleOperation
{
    #region instance fields

    /// <summary>
    /// Output and exit event handlers write this field while the wait loop reads it.
    /// </summary>
    protected volatile OperationResult exitState;

    #endregion

    #region constructors

    public ProcessRunner(string arguments) : base(arguments)
    {
        exitState = OperationResult.Running;
    }

    #endregion

    #region public instance methods

    public override bool IsFinished()
    {
        return CheckCondition() != OperationResult.Running;
    }

    public override void OnPoll()
    {
        try
        {
            // Asks the app whether the operation still runs. Send errors are swallowed, so polling
            // continues even when the app pipe cannot be reached.
            SingletonPipeClient.GetInstance().Send(Signals.Create(Signal.CheckIsBusy));
        }
        catch
        {
        }
    }

    public override void HandleOutputLine(string message)
    {
        // Cancel is handled first; an Exit signal then records the code carried in the message and
        // sets the exit event, which ends Execute's wait as Succeeded.
        HandleSignal(message);

        if (Signals.IsSignal(message, Signal.Exit))
        {
            exitState = OperationResult.Succeeded;
            Environment.ExitCode = Signals.GetExitCode(message, Signal.Exit);
            GetExitEvent().Set();
        }

        // Signal lines are dropped by the filtering writer, so only ordinary text reaches the
        // console.
        GetOutput().Write(message);
    }

    #endregion

    #region protected instance methods

    protected override void OnProcessExited(object sender, EventArgs e)
    {
        // An exit without an Exit signal counts as failure, and a result already reached is kept.
        if (exitState == OperationResult.Running)
        {
            exitState = OperationResult.Failed;
        }

        base.OnProcessExited(sender, e);
    }

    protected override OperationResult CheckCondition()
    {
        if (exitState == OperationResult.Failed || exitState == OperationResult.Succeeded)
        {
            return exitState;
        }

        // Checks for any process with the GUI short name; if none remains, the run has failed.
        exitState = IsAlreadyRunning() ? OperationResult.Running : OperationResult.Failed;
        return exitState;
    }

    protected void HandleSignal(string message)
    {
        if (Signals.IsSignal(message, Signal.Cancel))
        {
            GetOutput().WriteLine(Texts.OperationCanceledByGui);
            exitState = OperationResult.Failed;
            Environment.ExitCode = 4;
        }
    }

    #endregion
}
