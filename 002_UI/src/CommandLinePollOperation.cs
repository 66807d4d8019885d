/*
 * Waits at a half-second interval for an already running operation to stop, and fails at once if
 * none is running. In that case Run writes an error, sets exit code 7, sets the completed event
 * and returns Finished. Otherwise it shows an indeterminate progress display around the base run
 * and then writes a closing line. Messages are echoed to the output unchanged.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Text;
using Rentevia.UI.WPF.CommandLine;
using Rentevia.UI.WPF.Messaging;

public sealed class CommandLinePollOperation : ConsoleOperation
{
	public CommandLinePollOperation(string directory) : base(directory)
	{
		this.SetInterval(TimeSpan.FromSeconds(0.5));
	}

	public override bool IsReady
	{
		get
		{
			// True as soon as IsRunning turns false, because CheckCondition then reports Finished.
			return this.CheckCondition() != ConsoleOperation.OperationResult.Pending;
		}
	}

	protected override ConsoleOperation.OperationResult CheckCondition()
	{
		if (this.IsRunning())
		{
			return ConsoleOperation.OperationResult.Pending;
		}
		return ConsoleOperation.OperationResult.Finished;
	}

	public override ConsoleOperation.OperationResult Run()
	{
		if (!this.IsRunning())
		{
			Console.Error.WriteLine(Resources.GetString(1227554990));
			Environment.ExitCode = 7;
			this.GetCompletedEvent().Set();
			return ConsoleOperation.OperationResult.Finished;
		}
		ConsoleOperation.OperationResult result;
		using (new IndeterminateDisposableProgress(this.GetOutput()))
		{
			result = base.Run();
		}
		this.GetOutput().WriteLine(Resources.GetString(1227554956));
		return result;
	}

	public override void OnMessage(string value)
	{
		this.GetOutput().Write(value);
	}
}
