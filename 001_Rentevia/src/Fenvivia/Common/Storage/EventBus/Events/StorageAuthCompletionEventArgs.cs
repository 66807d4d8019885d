/*
 * Outcome of an authentication attempt: a completion state and, on failure, the exception that
 * caused it.
 */
using System;
using Fenvivia.Common.Storage.Enumerations;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class StorageAuthCompletionEventArgs : EventArgs
    {
        /// <summary>
        /// Passing an exception always sets State to FailedWithError.
        /// </summary>
        public StorageAuthCompletionEventArgs(Exception error)
        {
            Error = error;
            State = StorageAuthCompletionState.FailedWithError;
        }

        /// <summary>
        /// Error stays null on this path.
        /// </summary>
        public StorageAuthCompletionEventArgs(StorageAuthCompletionState state)
        {
            State = state;
        }

        public Exception Error { get; set; }
        public StorageAuthCompletionState State { get; set; }
    }
}
