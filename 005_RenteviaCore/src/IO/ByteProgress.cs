namespace Rentevia.Core.IO
{
    /// <summary>
    /// Tracks bytes done and the change since the previous Current assignment.
    /// </summary>
    public class ByteProgress
    {
        private long currentValue = 0;

        private long delta = 0;

        public long Total = 0;

        public long Current
        {
            get
            {
                return this.currentValue;
            }

            set
            {
                // Delta covers only the most recent assignment; setting the same value twice makes
                // it 0.
                this.delta = value - this.currentValue;
                this.currentValue = value;
            }
        }

        public long Delta => this.delta;

        // ReSharper disable once UnusedMethodReturnValue.Global
        public ByteProgress Clone()
        {
            // Copies all three values, including the last delta.
            return new ByteProgress { currentValue = this.currentValue, delta = this.delta, Total = this.Total };
        }
    }
}
