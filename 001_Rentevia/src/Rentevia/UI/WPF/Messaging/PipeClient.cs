/*
 * Wraps a native per-user pipe client handle. The constructor creates the handle, Send exchanges
 * one string for the reply, and the finalizer deletes the handle. Any non-zero native status
 * becomes a PipeException that holds that code.
 */
using System;
using System.Runtime.InteropServices;

namespace Rentevia.UI.WPF.Messaging
{
    public class PipeClient
    {
        public PipeClient(string pipeName)
        {
            _client = MessengerDll.pipe_createClientForCurrentUser(pipeName);
        }

        ~PipeClient()
        {
            MessengerDll.pipe_deleteClient(out _client);
        }

        public bool IsServerAvailable()
        {
            return MessengerDll.pipe_serverAvailable(_client);
        }

        public virtual string Send(string message)
        {
            var status = MessengerDll.pipe_send(_client, message, out var sendResponse);
            if (status != 0)
            {
                throw new PipeException(status);
            }

            var marshaledString = Marshal.PtrToStringUni(sendResponse);

            // The reply is copied into a managed string first, because the native buffer is
            // released here.
            MessengerDll.pipe_delete(out sendResponse);

            return marshaledString;
        }

        private nint _client;
    }

    public class PipeException : Exception
    {
        public readonly uint Code;

        public PipeException(uint code)
        {
            Code = code;
        }
    }
}
