/*
 * Exception that keeps an optional retry delay in its Data dictionary under the key retryAfter.
 */
using System;

namespace Fenvivia.Common.Storage.Exceptions
{
    public sealed class RateLimitException : Exception
    {
        public RateLimitException(string message, TimeSpan? retryAfter = null) : base(message)
        {
            Data["retryAfter"] = retryAfter;
        }

        public bool HasRetrySuggestion => Data["retryAfter"] != null;

        /// <summary>
        /// Returns TimeSpan.Zero when no delay was given, so check HasRetrySuggestion first.
        /// </summary>
        public TimeSpan RetryAfter => Data["retryAfter"] is TimeSpan timeSpan ? timeSpan : TimeSpan.Zero;
    }
}
