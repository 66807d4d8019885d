/*
 * Pairs a cached value with the UTC tick count taken when the wrapper was built, so a cache can
 * judge the value's age from Created.
 */
using System;

namespace Fenvivia.Common.Cache
{
    public class CacheValue<TValue>
    {
        private readonly TValue _value;
        private readonly long _created;

        public CacheValue(TValue value)
        {
            _value = value;
            _created = DateTime.UtcNow.Ticks;
        }

        public TValue Value
        {
            get
            {
                return _value;
            }
        }

        public long Created
        {
            get
            {
                return _created;
            }
        }

        public override string ToString()
        {
            // Renders as ticks, a colon, then the value, such as 5:abc for Created 5 and Value
            // abc.
            return $"{Created}:{Value}";
        }
    }
}
