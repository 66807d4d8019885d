/*
 * Event data reporting how a storage authentication ended, as a completion state plus an optional
 * exception.
 */
using Fenvivia.Common.Storage.Enumerations;
using System;

namespace Fenvivia.Common.Storage.EventBus.Events
{
    public class StorageAuthCompletionEventArgs : EventArgs
    {
        /// <summary>
        /// Passing an error always sets State to FailedWithError.
        /// </summary>
        public StorageAuthCompletionEventArgs(Exception error)
        {
            Error = error;
            State = StorageAuthCompletionState.FailedWithError;
        }

        /// <summary>
        /// Error stays null here unless it is assigned later through its public setter.
        /// </summary>
        public StorageAuthCompletionEventArgs(StorageAuthCompletionState state)
        {
            State = state;
        }

        public Exception Error { get; set; }
        public StorageAuthCompletionState State { get; set; }
    }
}
