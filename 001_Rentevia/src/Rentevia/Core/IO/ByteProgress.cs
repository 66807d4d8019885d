namespace Rentevia.Core.IO
{
    /// <summary>
    /// Represents progress for a byte transfer (upload/download).
    /// </summary>
    public class ByteProgress
    {
        /// <summary>
        /// Gets/sets the current transfered bytes. Setting this value will
        /// also modify it's <see cref="Delta"/> value.
        /// </summary>
        public long Current
        {
            get { return _current; }
            set {
                // The delta is taken before the field is overwritten, so Current going from 100 to
                // 250 gives Delta 150, and setting the same value gives 0.
                SetDelta(value - _current);
                _current = value;
            }
        }
        private long _current = 0;

        /// <summary>
        /// Gets the delta difference value between the previous
        /// <see cref="Current"/> value and the new value used to
        /// modify/set it.
        /// </summary>
        public long Delta => _delta;
        private long _delta = 0;

        /// <summary>
        /// Gets/sets the total byte size of the transfer.
        /// </summary>
        public long Total = 0;


        private void SetDelta(long value)
        {
            _delta = value;
        }

        public ByteProgress Clone()
        {
            // The private field is set directly so that building the clone does not produce a
            // delta against zero; the source's Delta is copied instead.
            var clone = new ByteProgress
            {
                _current = _current
            };

            clone.SetDelta(Delta);
            clone.Total = Total;
            return clone;
        }
    }
}
