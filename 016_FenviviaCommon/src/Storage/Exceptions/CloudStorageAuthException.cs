/*
 * Exception for cloud storage authentication failures, built from a message text or from an
 * EventMessageState.
 */
using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    public class CloudStorageAuthException : Exception
    {
        public CloudStorageAuthException(string message) : base(message)
        {
        }

        /// <summary>
        /// Uses the state's ToString() text as the exception message.
        /// </summary>
        public CloudStorageAuthException(EventMessageState state) : this(state.ToString())
        {
        }
    }
}
