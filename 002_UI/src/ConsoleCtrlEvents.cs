/*
 * Keeps three static handler lists, one each for console close, system shutdown and Ctrl+C, behind
 * one native console control handler. The first Add call of any kind installs that handler through
 * SetConsoleCtrlHandler, and later calls only extend a list. When Windows reports an event,
 * OnConsoleCtrl creates one SignalEventArgs, invokes only the list that matches its type, and
 * returns whether a handler marked it handled.
 */
using System.Runtime.InteropServices;

static class ConsoleCtrlEvents
{
	private static bool handlerInstalled;

	private static SignalEventHandler closeHandlers;

	private static SignalEventHandler shutdownHandlers;

	private static SignalEventHandler ctrlCHandlers;

	/// <summary>
	/// Holds the delegate passed to native code so the garbage collector does not reclaim it while
	/// Windows can still call it.
	/// </summary>
	private static ConsoleCtrlEvents.ConsoleCtrlHandler ctrlHandler;

	[DllImport("kernel32.dll", EntryPoint = "SetConsoleCtrlHandler", SetLastError = true)]
	private static extern bool SetConsoleCtrlHandler(ConsoleCtrlEvents.ConsoleCtrlHandler handler, bool add);

	public static void AddCloseHandler(SignalEventHandler value)
	{
		ConsoleCtrlEvents.EnsureHandlerInstalled();
		ConsoleCtrlEvents.closeHandlers += value;
	}

	public static void RemoveCloseHandler(SignalEventHandler value)
	{
		if (ConsoleCtrlEvents.closeHandlers != null)
		{
			ConsoleCtrlEvents.closeHandlers -= value;
		}
	}

	public static void AddCtrlCHandler(SignalEventHandler value)
	{
		ConsoleCtrlEvents.EnsureHandlerInstalled();
		ConsoleCtrlEvents.ctrlCHandlers += value;
	}

	public static void RemoveCtrlCHandler(SignalEventHandler value)
	{
		if (ConsoleCtrlEvents.ctrlCHandlers != null)
		{
			ConsoleCtrlEvents.ctrlCHandlers -= value;
		}
	}

	public static void AddShutdownHandler(SignalEventHandler value)
	{
		ConsoleCtrlEvents.EnsureHandlerInstalled();
		ConsoleCtrlEvents.shutdownHandlers += value;
	}

	public static void RemoveShutdownHandler(SignalEventHandler value)
	{
		if (ConsoleCtrlEvents.shutdownHandlers != null)
		{
			ConsoleCtrlEvents.shutdownHandlers -= value;
		}
	}

	private static void EnsureHandlerInstalled()
	{
		if (ConsoleCtrlEvents.handlerInstalled)
		{
			return;
		}
		// Removing handlers never uninstalls the native handler, so this flag stays set for the
		// life of the process.
		ConsoleCtrlEvents.handlerInstalled = true;
		ConsoleCtrlEvents.ctrlHandler = new ConsoleCtrlEvents.ConsoleCtrlHandler(ConsoleCtrlEvents.OnConsoleCtrl);
		ConsoleCtrlEvents.SetConsoleCtrlHandler(ConsoleCtrlEvents.ctrlHandler, true);
	}

	private static bool OnConsoleCtrl(CtrlType type)
	{
		SignalEventArgs arg = new SignalEventArgs();
		arg.SetCtrlType(type);
		SignalEventArgs args = arg;
		if (type == CtrlType.Close)
		{
			ConsoleCtrlEvents.closeHandlers?.Invoke(null, args);
		}
		if (type == CtrlType.Shutdown)
		{
			ConsoleCtrlEvents.shutdownHandlers?.Invoke(null, args);
		}
		if (type == CtrlType.CtrlC)
		{
			ConsoleCtrlEvents.ctrlCHandlers?.Invoke(null, args);
		}
		// Control types other than the three listed reach no list and return whatever IsHandled
		// reports for untouched arguments.
		return args.IsHandled();
	}

	private delegate bool ConsoleCtrlHandler(CtrlType type);
}
