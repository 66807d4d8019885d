/*
 * A base for pipe servers built on the native messenger library. The constructor creates the
 * native server with GetAnswerToRequest as its request callback. StartListeningAsync runs the
 * blocking listen call on a task and returns once the server responds. Subclasses only supply the
 * answer for each request.
 */
using System;
using System.Threading.Tasks;
using Fenvivia.Common.Logging;

namespace Rentevia.UI.WPF.Messaging
{
    public abstract class AbstractPipeServer
    {
        private IntPtr _serverPtr;
        private string _pipeName;
        /// <summary>
        /// Kept in a field so the delegate stays reachable while native code holds its function
        /// pointer. A delegate referenced only during the call could be garbage-collected.
        /// </summary>
        private MessengerDll.GetAnswerToRequestDelegate _getAnswerToRequestDelegate;

        protected abstract IntPtr GetAnswerToRequest(IntPtr requestCStringPtr);

        protected AbstractPipeServer(string pipeName, int pipeInstanceCount)
        {
            _pipeName = pipeName;
            _getAnswerToRequestDelegate = GetAnswerToRequest;
            _serverPtr = MessengerDll.pipe_createServerForCurrentUser(pipeName, pipeInstanceCount, _getAnswerToRequestDelegate, fallbackToUnsafePipe: true);
        }

        ~AbstractPipeServer()
        {
            MessengerDll.pipe_deleteServer(out _serverPtr);
        }

        public void StartListeningAsync()
        {
            var listeningTask = Task.Factory.StartNew(() =>
            {
                var pipeErrorCode = MessengerDll.pipe_startListening(_serverPtr);
                // A listen failure is only logged. It also completes the task, which ends the wait
                // below.
                if (pipeErrorCode != MessengerDll.PipeErrorSuccess)
                    Log.Pipe.Error(new PipeException(pipeErrorCode));
            });

            // Wait for server to be available
            var testConnectionClient = new PipeClient(_pipeName);
            // Polls with a test client about every millisecond until the server is available, the
            // listening task ends, or 30 seconds pass. Wait's result is ignored, so the method
            // returns in every case.
            Task.Run(async () =>
            {
                while (!listeningTask.IsCanceled && !listeningTask.IsCompleted && !testConnectionClient.IsServerAvailable())
                    await Task.Delay(1);
            }).Wait(TimeSpan.FromSeconds(30));
        }
    }
}
