/*
 * Base for console commands that launch the GUI executable beside this assembly and wait for it to
 * report back. Execute starts the process and passes it a pipe name so the GUI can send lines
 * through CommandPipeServer. It also reads the process's standard output, and both channels end in
 * HandleOutputLine. It then waits on the exit event in poll-interval slices and calls
 * CheckCondition after each timeout. A subclass ends the wait with success by setting the event,
 * or stops early by returning a non-Running result.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using Rentevia.UI.WPF.Messaging;

public abstract partial class ConsoleOperation
{
    #region instance fields

    private readonly string _arguments;

    private readonly ManualResetEvent _isProcessTerminated;
    private readonly TextWriter _selectedClient;
    private TimeSpan _waitingIterationTimeout;

    #endregion

    #region constructors

    protected ConsoleOperation(string arguments)
    {
        _selectedClient = new FilteredConsoleWriter();
        _isProcessTerminated = new ManualResetEvent(false);

        _arguments = arguments;

        // The default poll interval is one second, and subclasses may change it with
        // SetPollInterval.
        SetPollInterval(TimeSpan.FromSeconds(1));
    }

    #endregion

    #region public instance methods

    public abstract void HandleOutputLine(string message);

    public virtual void OnPoll()
    {
    }

    public virtual OperationResult Execute()
    {
        // A GUID plus a random number from 0 to 999999 makes a pipe name that is unlikely to clash
        // between concurrent runs.
        var guiListenerIdentifier = $"{Guid.NewGuid()}{new Random().Next(0, 1000000)}";

        var arguments = GetArguments();
        if (arguments.Length > 0)
        {
            new CommandPipeServer(guiListenerIdentifier, this).StartListeningAsync();
            // The child process learns the pipe name through this extra switch; with empty
            // arguments no server is started and no switch is added.
            arguments = $"{arguments} /{RequestParams.Signal} {guiListenerIdentifier}";
        }

        var process = new Process
        {
            StartInfo =
            {
                FileName = GetExecutablePath()
                ,
                Arguments = arguments
                ,
                RedirectStandardOutput = true
                ,
                UseShellExecute = false
            }
        };

        process.Exited += OnProcessExited;
        process.OutputDataReceived += ProcessOutputDataReceivedEventHandler;
        process.EnableRaisingEvents = true;
        process.Start();
        process.BeginOutputReadLine();

        // Each timeout calls CheckCondition, so with the default one-second interval a 3.5-second
        // run checks about three times; a set event ends the loop as Succeeded.
        while (!GetExitEvent().WaitOne(GetPollInterval()))
        {
            var result = CheckCondition();
            if (result != OperationResult.Running)
            {
                return result;
            }
        }

        return OperationResult.Succeeded;
    }

    #endregion

    #region protected instance methods

    protected ManualResetEvent GetExitEvent()
    {
        return _isProcessTerminated;
    }

    protected TextWriter GetOutput()
    {
        return _selectedClient;
    }

    protected bool IsAlreadyRunning()
    {
        return Process.GetProcessesByName(Texts.GuiFileShortName).Length > 0;
    }

    protected virtual void OnProcessExited(object sender, EventArgs e)
    {
        var process = (Process)sender;

        process.Exited -= OnProcessExited;
        process.OutputDataReceived -= ProcessOutputDataReceivedEventHandler;
    }

    protected void SetPollInterval(TimeSpan interval)
    {
        _waitingIterationTimeout = interval;
    }

    #endregion

    #region private instance methods

    private string GetArguments()
    {
        return _arguments;
    }

    private void ProcessOutputDataReceivedEventHandler(object sender, EventArgs e)
    {
        var outputDataReceivedEventArgs = (DataReceivedEventArgs)e;

        // OutputDataReceived delivers null when the stream closes, and null and empty lines are
        // both skipped.
        if (outputDataReceivedEventArgs.Data?.Length > 0)
            HandleOutputLine(outputDataReceivedEventArgs.Data);
    }

    private TimeSpan GetPollInterval()
    {
        return _waitingIterationTimeout;
    }

    private string GetExecutablePath()
    {
        return Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), Texts.GuiFileName);
    }

    #endregion
}
