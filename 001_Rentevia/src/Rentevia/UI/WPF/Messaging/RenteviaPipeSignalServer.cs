/*
 * A lazily created singleton pipe server on the hashed Signal pipe name. A request that starts
 * with the AbortCommand signal prefix makes the command-line service abort its long-running
 * commands. The reply is empty in both branches, because nothing writes to the StringWriter.
 */
using System.IO;
using System.Runtime.InteropServices;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.CommandLine;

namespace Rentevia.UI.WPF.Messaging
{
    public class RenteviaPipeSignalServer : AbstractPipeServer
    {
        private static RenteviaPipeSignalServer _instance;

        public static RenteviaPipeSignalServer Instance => _instance ?? (_instance = new RenteviaPipeSignalServer());

        private RenteviaPipeSignalServer() : base(HashHelper.HashString(
            @"E71BDB8D-A674-454F-885E-3E15BD0DF23C::Signal"), 5)
        {
        }

        private CommandLineParser _commandLineParser;

        protected override nint GetAnswerToRequest(nint requestCStringPtr)
        {
            // The command-line service is read from ServicesHolder on the first request and kept
            // for all later ones.
            if (_commandLineParser == null)
            {
                _commandLineParser = ServicesHolder.CommandLineService;
            }

            var request = Marshal.PtrToStringUni(requestCStringPtr);
            var writer = new StringWriter();

            if (Signals.IsSignal(request, Signal.AbortCommand))
            {
                _commandLineParser.AbortLongRunningCommands();

                return MessengerDll.pipe_allocCopy(string.Empty);
            }

            return MessengerDll.pipe_allocCopy(writer.ToString());
        }
    }
}
