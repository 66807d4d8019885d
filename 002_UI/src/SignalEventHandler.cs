/*
 * Handler signature for the console control lists; ConsoleCtrlEvents passes a null sender.
 */
using System.Runtime.CompilerServices;

public delegate void SignalEventHandler(object sender, SignalEventArgs e);
