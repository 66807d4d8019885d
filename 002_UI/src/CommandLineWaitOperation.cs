/*
 * Starts an operation only when none is running, and waits for it at a sixty-second interval. If
 * one is already running, Run writes an error, sets exit code 7 and returns Finished without
 * setting the completed event. Otherwise the base run is wrapped in a progress display. Each
 * message is echoed, and a Done signal also sets the completed event.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;

public sealed class CommandLineWaitOperation : ConsoleOperation
{
	public CommandLineWaitOperation(string directory) : base(directory)
	{
		this.SetInterval(TimeSpan.FromSeconds(60.0));
	}

	public override bool IsReady
	{
		get
		{
			return true;
		}
	}

	protected override ConsoleOperation.OperationResult CheckCondition()
	{
		// This is the inverse of the poll operation: here a running state counts as Finished.
		if (this.IsRunning())
		{
			return ConsoleOperation.OperationResult.Finished;
		}
		return ConsoleOperation.OperationResult.Pending;
	}

	public override void OnMessage(string value)
	{
		if (Signals.IsSignal(value, Signal.Done))
		{
			this.GetCompletedEvent().Set();
		}
		this.GetOutput().Write(value);
	}

	public override ConsoleOperation.OperationResult Run()
	{
		if (this.IsRunning())
		{
			Console.Error.WriteLine(Resources.GetString(1227555053));
			Environment.ExitCode = 7;
			return ConsoleOperation.OperationResult.Finished;
		}
		ConsoleOperation.OperationResult result;
		using (new IndeterminateDisposableProgress(this.GetOutput()))
		{
			result = base.Run();
		}
		this.GetOutput().WriteLine(Resources.GetString(1227555016));
		return result;
	}
}
