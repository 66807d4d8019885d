using System;

namespace Rentevia.UI.CLI.Messaging
{
    /// <summary>
    /// Relays one command line at a time to the app. The app is told to write the command's
    /// output and its end-of-command signal to a reply pipe of this process (--stdout), whose
    /// server hands each message to the command; the command prints it.
    /// </summary>
    public class Communicator
    {
        private volatile AbstractCommand _command;

        public void SendAndPrintResponse(string commandLine)
        {
            var responsePipeName = $"{Program.Name}-{Guid.NewGuid():N}";
            var command = CommandFactory.Create($"{commandLine} --stdout {responsePipeName}");
            var responseServer = new CLICommandResponsePipeServer(responsePipeName, command);
            responseServer.StartListeningAsync();

            _command = command;
            command.Run();
            _command = null;

            // The server stops listening once it is collected, so it is kept until the command ends.
            GC.KeepAlive(responseServer);
        }

        /// <summary>
        /// Asks a running command to abort. Closing is allowed when no command runs or the command
        /// allows it.
        /// </summary>
        public bool NotifyAndCheckCanClose()
        {
            var command = _command;
            if (command == null)
                return true;

            command.Abort();
            return command.CanCloseCli;
        }
    }
}
