/*
 * Wraps a rate-limit failure in an exception that carries how long to wait before retrying. From
 * keeps the server's suggested delay when the RateLimitException offers one, and otherwise derives
 * an exponential backoff from the attempt count; the wrapped exception stays reachable as Reason.
 */
using System;
using System.Diagnostics;
using Rentevia.Core.Annotations;
using Fenvivia.Common.Storage.Exceptions;

namespace Fenvivia.Common.Storage.BulkOperation
{
    public class AutoRetry : Exception
    {
        public const int MaxRetries = 6;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TimeSpan _after;

        private readonly Random _random = new Random();

        private AutoRetry([NotNull] Exception e, TimeSpan o) : base(DataKeys.fo(210707700), e)
        {
            _after = o;
        }

        private AutoRetry([NotNull] Exception e, int o) : base(DataKeys.fo(210707700), e)
        {
            _after = GetTimeSpanFrom(o);
        }

        public TimeSpan After => _after;

        [NotNull]
        public Exception Reason
        {
            get
            {
                var e = InnerException;
                return e;
            }
        }

        private TimeSpan GetTimeSpanFrom(int e)
        {
            // The backoff is 2^e seconds plus 0 to 2999 ms of random jitter; for e = 3 this gives
            // 8000 ms plus jitter, so a wait between 8 and just under 11 seconds.
            return TimeSpan.FromMilliseconds(Math.Pow(2, e) * 1000 + _random.Next(0, 3000));
        }

        [NotNull]
        public static AutoRetry From([NotNull] RateLimitException e, int tries)
        {
            return e.HasRetrySuggestion ? new AutoRetry(e, e.RetryAfter) : new AutoRetry(e, tries);
        }
    }
}
