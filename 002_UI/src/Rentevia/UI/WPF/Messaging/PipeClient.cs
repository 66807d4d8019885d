/*
 * Wraps a native messenger client handle created for the given pipe name. It checks server
 * availability and sends a message synchronously, copying the native reply into a string and
 * releasing the buffer. The finalizer deletes the handle.
 */
using System;
using System.Runtime.InteropServices;
using Rentevia.Core.Annotations;

namespace Rentevia.UI.WPF.Messaging
{
    public class PipeClient
    {
        private IntPtr _clientPtr;

        public PipeClient(string pipeName)
        {
            _clientPtr = MessengerDll.pipe_createClientForCurrentUser(pipeName);
        }

        ~PipeClient()
        {
            MessengerDll.pipe_deleteClient(out _clientPtr);
        }

        public bool IsServerAvailable()
        {
            return MessengerDll.pipe_serverAvailable(_clientPtr);
        }

        // ReSharper disable once ReturnTypeCanBeNotNullable
        [CanBeNull]
        public string Send(string message)
        {
            IntPtr outputBuffer;
            // A non-success code throws PipeException with that code before the output buffer is
            // read.
            var pipeErrorCode = MessengerDll.pipe_send(_clientPtr, message, out outputBuffer);
            if (pipeErrorCode != MessengerDll.PipeErrorSuccess)
                throw new PipeException(pipeErrorCode);

            // Copied into a managed string before the buffer is freed on the next line. A zero
            // pointer gives null.
            var result = Marshal.PtrToStringUni(outputBuffer);
            MessengerDll.pipe_delete(out outputBuffer);

            return result;
        }
    }
}
