/*
 * Immutable pair of a cached value and the UTC tick count when it was wrapped, which expiry checks
 * compare against the configured lifetime.
 */
using System.Diagnostics;

namespace Fenvivia.Common.Cache
{
    public class CacheValue<TValue>
    {
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly TValue _value;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private readonly long _created;

        public CacheValue(TValue value)
        {
            _value = value;
            // The stamp is fixed here, so restarting an entry's age needs a new instance.
            _created = System.DateTime.UtcNow.Ticks;
        }

        public TValue Value => _value;
        public long Created => _created;

        public override string ToString()
        {
            return string.Format("{0}{1}", Created, Value);
        }
    }
}
