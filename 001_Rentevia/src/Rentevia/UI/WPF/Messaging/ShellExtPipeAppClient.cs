/*
 * A singleton client for the hashed App pipe that RenteviaPipeAppServer serves. It sends a
 * synchronize request as its string form and parses the reply back into a SynchronizeResponse.
 * String sends are retried once when the pipe reports that it is closing.
 */
using Rentevia.UI.WPF.BCApp;

namespace Rentevia.UI.WPF.Messaging
{
    public class ShellExtPipeAppClient : PipeClient
    {
        public static ShellExtPipeAppClient Instance { get; } = new ShellExtPipeAppClient();

        private ShellExtPipeAppClient() : base(HashHelper.HashString(
            @"E71BDB8D-A674-454F-885E-3E15BD0DF23C::App"))
        {
        }

        /// <summary>
        /// An answer that names no response value counts as not synchronized.
        /// </summary>
        public IPCMessage.ShellExt.SynchronizeResponse Send(IPCMessage.ShellExt.SynchronizeRequest request)
        {
            System.Enum.TryParse(Send(request.ToString()), out IPCMessage.ShellExt.SynchronizeResponse response);
            return response;
        }

        public override string Send(string message)
        {
            try
            {
                return base.Send(message);
            }
            catch (PipeException e)
            {
                const int ERROR_NO_DATA = 232; // The pipe is being closed.

                // Any other code is rethrown with its original stack, and if the single retry
                // fails, its exception propagates unchanged.
                if (e.Code != ERROR_NO_DATA)
                {
                    throw;
                }

                // just retry once
                return base.Send(message);
            }
        }
    }
}
