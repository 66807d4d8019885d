using System;

namespace Rentevia.Core
{
    /// <summary>
    /// Eventargs wrapper for subscribing events via system <see cref="EventHandler{T}"/>.
    /// </summary>
    public class SecDetailedExceptionEventArgs : EventArgs
    {
        private readonly SecDetailedException _exception;

        /// <summary>
        /// Lets a detailed error be raised through a standard EventHandler; a null value is stored
        /// as given.
        /// </summary>
        public SecDetailedExceptionEventArgs(SecDetailedException e)
        {
            _exception = e;
        }

        public SecDetailedException Exception
        {
            get { return _exception; }
        }
    }
}
