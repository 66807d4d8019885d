namespace Fenvivia.Common.Analytics.Pipe
{
    /// <summary>
    /// The body the analytics server takes: one JSON object holding the activities under "Value",
    /// e.g. {"Value":[…]}; a bare array is refused.
    /// </summary>
    public class SecActivities<T>
    {
        public SecActivities(T value)
        {
            Value = value;
        }

        public T Value { get; }
    }
}
