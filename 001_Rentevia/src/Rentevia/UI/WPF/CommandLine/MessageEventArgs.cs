/*
 * Event data carrying a string argument array; the parameterless constructor leaves Args null.
 */
using System;

namespace Rentevia.UI.WPF.CommandLine
{
    public class MessageEventArgs : EventArgs
    {
        public readonly string[] Args;

        public MessageEventArgs()
        {
        }

        public MessageEventArgs(string[] args)
        {
            Args = args;
        }
    }
}
