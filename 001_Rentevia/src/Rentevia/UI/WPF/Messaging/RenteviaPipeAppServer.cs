/*
 * A lazily created singleton pipe server on the hashed App pipe name, which ShellExtPipeAppClient
 * also connects to. Each request is split into command-line arguments and dispatched to the
 * command-line service, and whatever that command writes becomes the reply.
 */
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Rentevia.UI.WPF.BCApp;
using Rentevia.UI.WPF.CommandLine;

namespace Rentevia.UI.WPF.Messaging
{
    public class RenteviaPipeAppServer : AbstractPipeServer
    {
        private static RenteviaPipeAppServer _instance;

        private readonly CommandLineParser _commandLineService = ServicesHolder.CommandLineService;

        public static RenteviaPipeAppServer Instance => _instance ?? (_instance = new RenteviaPipeAppServer());

        private RenteviaPipeAppServer() : base(HashHelper.HashString(
            @"E71BDB8D-A674-454F-885E-3E15BD0DF23C::App"), 10)
        {
        }

        protected override nint GetAnswerToRequest(nint requestCStringPtr)
        {
            var request = Marshal.PtrToStringUni(requestCStringPtr);
            var writer = new StringWriter();
            if (request != null)
            {
                var arguments = CommandLineUtils.SplitCommandLineArguments(request);
                // The dispatch receives !isMutating, so that flag is false as soon as any argument
                // is listed in CommandLineParser.Mutators.
                var isMutating = arguments.Any(CommandLineParser.Mutators.Contains);

                _commandLineService.DispatchCommandFromPipe(arguments.ToArray(), !isMutating, writer);
            }

            // A null request skips dispatch and gets an empty reply.
            return MessengerDll.pipe_allocCopy(writer.ToString());
        }
    }
}
