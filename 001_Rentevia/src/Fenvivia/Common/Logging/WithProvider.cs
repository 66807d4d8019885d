namespace Fenvivia.Common.Logging
{
    /// <summary>
    /// A logged value together with the provider it concerns.
    /// </summary>
    public class WithProvider<TValue, TProvider>
    {
        public WithProvider(TValue value, TProvider provider)
        {
            Value = value;
            Provider = provider;
        }

        public TValue Value { get; }

        public TProvider Provider { get; }

        public override string ToString() => $"{Value} ({Provider})";
    }
}
