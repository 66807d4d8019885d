/*
 * Wraps a TextWriter and forwards to it the text that AbstractProxyTextWriter routes through its
 * proxy hooks. Encoding, Flush, Close and Dispose are passed through to the same writer.
 */
using System.IO;
using System.Text;
using Rentevia.UI.WPF.Messaging;

namespace Rentevia.UI.WPF.CommandLine
{
    public class TracingConsole : AbstractProxyTextWriter
    {
        #region Fields

        private readonly TextWriter console;

        #endregion

        #region Properties

        public override Encoding Encoding => console.Encoding;

        #endregion

        #region Constructors

        /// <summary>
        /// The wrapper takes over the lifetime of this writer, because closing or disposing the
        /// wrapper closes or disposes the writer too.
        /// </summary>
        public TracingConsole(TextWriter console)
        {
            this.console = console;
        }

        #endregion

        #region Functions

        public override void Close()
        {
            console.Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The wrapped writer is disposed whatever the disposing flag says, and it is disposed
            // before the base class cleans up.
            console.Dispose();
            base.Dispose(disposing);
        }

        public override void Flush()
        {
            console.Flush();
        }

        protected override void WriteLineProxy(string value = null)
        {
            console.WriteLine(value);
        }

        protected override void WriteProxy(string value = null)
        {
            console.Write(value);
        }

        #endregion
    }
}
