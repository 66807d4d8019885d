namespace Fenvivia.Common.Collections
{
    /// <summary>
    /// Creates the thread-safe collections of the platform.
    /// </summary>
    public abstract class AbstractCollectionFactory
    {
        public abstract IConcurrentDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>();

        public abstract IBlockingCollection<T> CreateBlockingCollection<T>();

        public abstract IConcurrentBag<T> CreateConcurrentBag<T>();
    }

    /// <summary>
    /// Static facade; Implementation is set at program start, before the first collection is made.
    /// </summary>
    public static class CollectionFactory
    {
        public static AbstractCollectionFactory Implementation { get; set; }

        public static IConcurrentDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>()
        {
            return Implementation.CreateConcurrentDictionary<TKey, TValue>();
        }

        public static IBlockingCollection<T> CreateBlockingCollection<T>()
        {
            return Implementation.CreateBlockingCollection<T>();
        }

        public static IConcurrentBag<T> CreateConcurrentBag<T>()
        {
            return Implementation.CreateConcurrentBag<T>();
        }
    }
}
