using System.Diagnostics;

namespace Fenvivia.Common.Logging
{
    /// <summary>
    /// Use this struct for constructing returns statements in case the return statement in a method contains a ternary operator. This makes it possible to fail in DEBUG mode.
    /// </summary>
    public struct LogResult
    {
        private readonly string _message;

        /// <param name="message">The message to use for the eventual error.</param>
        public LogResult(string message)
        {
            _message = message;
        }

        /// <summary>
        /// Callers and argument evaluation are removed from builds without DEBUG defined.
        /// </summary>
        [Conditional("DEBUG")]
        public void AndFailInDebug()
        {
            /* nothing to do */
        }
    }
}
