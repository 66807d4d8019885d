/*
 * Carries a value with its timestamp, converted to an int Unix time by CommonUtils when the struct
 * is built.
 */
using System;

namespace Fenvivia.Common.Cache.RateLimitedQueue
{
    public struct RateLimitedThreadSafeQueueArgs<T>
    {
        public int UnixTimeStamp;
        public T Value;

        public RateLimitedThreadSafeQueueArgs(DateTime timeStamp, T value) 
        {
            UnixTimeStamp = CommonUtils.DateTimeToUnixTimestamp(timeStamp);
            Value = value;
        } 
    }
}
