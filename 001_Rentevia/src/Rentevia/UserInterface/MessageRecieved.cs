namespace Rentevia.UserInterface
{
	/// <summary>
	/// Represents the method that will handle the Event raised by HiddenWindowForWndProc
	/// </summary>
	public delegate void MessageRecieved(object sender, MessageEventArgs eventArgs);
}
