/*
 * Event data holding a received message's argument strings, and Args stays null with the
 * parameterless constructor.
 */
using System;

namespace Rentevia.UserInterface
{
	public class MessageEventArgs : EventArgs
	{
		public readonly string[] Args;

		public MessageEventArgs() { }

		public MessageEventArgs(string[] args)
		{
			Args = args;
		}
	}
}
