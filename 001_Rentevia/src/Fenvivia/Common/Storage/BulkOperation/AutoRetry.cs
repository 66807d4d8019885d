using Fenvivia.Common.Storage.Exceptions;
using System;

namespace Fenvivia.Common.Storage.BulkOperation
{
    /// <summary>
    /// Error indicating the operation could not continue immediately, and should be retried after the `After` duration.
    /// </summary>
    public class AutoRetry : Exception
    {
        public const int MaxRetries = 6;
        readonly TimeSpan after;
        readonly Random random = new Random();

        private AutoRetry(Exception reason, TimeSpan after) : base("Retrying, due to the inner exception.", reason)
        {
            this.after = after;
        }

        private AutoRetry(Exception reason, int tries) : base("Retrying, due to the inner exception.", reason)
        {
            this.after = CalculateRetryAfter(tries);
        }

        /// <summary>
        /// Duration after the retry shall be executed.
        /// </summary>
        public TimeSpan After => after;

        /// <summary>
        /// The underlying error that indicated the retry.
        /// </summary>
        public Exception Reason => InnerException;

        private TimeSpan CalculateRetryAfter(int retries)
        {
            // Waits 2^retries seconds plus up to 3 s of jitter, e.g. retries 3 gives 8 to 11 s.
            return TimeSpan.FromMilliseconds(Math.Pow(2, retries) * 1000 + random.Next(0, 3000));
        }

        public static AutoRetry From(RateLimitException e, int tries)
        {
            // A retry time suggested by the server wins over the computed backoff.
            return !e.HasRetrySuggestion ? new AutoRetry(e, tries) : new AutoRetry(e, e.RetryAfter);
        }
    }
}
