using System;

namespace Fenvivia.Common.Storage.BulkOperation
{
    /// <summary>
    /// Thrown when a FutureHandling callback must be defined, but was missing.
    /// </summary>
    public class RequiresFutureHandling : Exception
    {
        /// <summary>
        /// The exception carries no message or inner exception, so its type is the only signal.
        /// </summary>
        public RequiresFutureHandling ( )
        {
        }
    }
}
