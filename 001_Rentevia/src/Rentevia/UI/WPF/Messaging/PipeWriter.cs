/*
 * A text writer that forwards each write to a PipeClient as one Send call and ignores the replies.
 * A null value is written as empty text, and WriteLine adds the platform newline to the text
 * before sending it.
 */
using System;
using System.Text;

namespace Rentevia.UI.WPF.Messaging
{
    public class PipeWriter : AbstractProxyTextWriter
    {
        public PipeWriter(PipeClient pipeClient)
        {
            _pipeClient = pipeClient;
        }

        public override Encoding Encoding => Encoding.Default;

        protected override void WriteLineProxy(string value = null)
        {
            _pipeClient.Send((value ?? string.Empty) + Environment.NewLine);
        }

        protected override void WriteProxy(string value = null)
        {
            _pipeClient.Send(value ?? string.Empty);
        }

        private readonly PipeClient _pipeClient;
    }
}
