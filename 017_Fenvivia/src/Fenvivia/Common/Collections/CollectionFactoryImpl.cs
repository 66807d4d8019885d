/*
 * Builds the thread-safe collection wrappers of this namespace. Each call constructs a new
 * instance with no shared state, so callers get collections through the abstract factory type.
 */
namespace Fenvivia.Common.Collections
{
	public class CollectionFactoryImpl : AbstractCollectionFactory
	{
		public CollectionFactoryImpl()
			: base()
		{
		}

		public override IConcurrentDictionary<TKey, TValue> CreateConcurrentDictionary<TKey, TValue>()
		{
			return new ConcurrentDictionaryImpl<TKey, TValue>();
		}

		public override IBlockingCollection<T> CreateBlockingCollection<T>()
		{
			return new BlockingCollectionImpl<T>();
		}

		public override IConcurrentBag<T> CreateConcurrentBag<T>()
		{
			return new ConcurrentBagImpl<T>();
		}
	}
}
