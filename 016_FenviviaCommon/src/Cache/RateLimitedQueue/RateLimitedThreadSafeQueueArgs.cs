/*
 * Pairs a value with a timestamp that is converted to a Unix-style int when constructed.
 */
namespace Fenvivia.Common.Cache.RateLimitedQueue
{
    using System;

    public struct RateLimitedThreadSafeQueueArgs<T>
    {
        public int UnixTimeStamp;
        public T Value;

        public RateLimitedThreadSafeQueueArgs(DateTime timeStamp, T value)
        {
            // Only the converted int is kept, not the DateTime.
            this.UnixTimeStamp = CommonUtils.DateTimeToUnixTimestamp(timeStamp);
            this.Value = value;
        }
    }
}
