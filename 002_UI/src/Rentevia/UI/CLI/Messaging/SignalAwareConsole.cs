/*
 * A console writer that prints everything except text beginning with a signal name such as
 * "SignalEOC". This keeps those markers out of the user's output.
 */
using System;
using System.Linq;
using Rentevia.UI.WPF.Messaging;

namespace Rentevia.UI.CLI.Messaging
{
    public class SignalAwareConsole : AbstractProxyTextWriter
    {
        protected override void WriteLineProxy(string value = null)
        {
            // Null is treated as empty, which matches no signal prefix, so an argument-less
            // WriteLine still prints an empty line.
            if (!Signals.All.Any((value ?? String.Empty).StartsWith))
                Console.WriteLine(value);
        }

        protected override void WriteProxy(string value = null)
        {
            if (!Signals.All.Any((value ?? String.Empty).StartsWith))
                Console.Write(value);
        }

        public override System.Text.Encoding Encoding
        {
            get { return Console.OutputEncoding; }
        }
    }
}
