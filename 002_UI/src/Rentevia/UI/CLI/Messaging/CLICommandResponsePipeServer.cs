/*
 * A pipe server that allows a single instance. It passes each incoming request string to the
 * command given at construction and always answers with the same acknowledgement, even when
 * handling the request throws.
 */
using System;
using System.Runtime.InteropServices;
using Rentevia.UI.WPF.Messaging;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.CLI.Messaging
{
    public class CLICommandResponsePipeServer : AbstractPipeServer
    {
        private AbstractCommand _command;

        public CLICommandResponsePipeServer(string pipeName, AbstractCommand command)
            : base(pipeName, 1)
        {
            _command = command;
        }

        protected override IntPtr GetAnswerToRequest(IntPtr requestCStringPtr)
        {
            // The request arrives as a pointer to a UTF-16 string.
            var request = Marshal.PtrToStringUni(requestCStringPtr);
            try
            {
                // Null or empty requests never reach the command, but they are still acknowledged.
                if (request?.Length > 0)
                    _command.Receive(request);
            }
            catch (Exception ex)
            {
                Log.CLI.Error(ex);
                Log.CLI.Error($"Failed to handle command response '{request}'");
            }
            return MessengerDll.pipe_allocCopy("[ok]");
        }
    }
}
