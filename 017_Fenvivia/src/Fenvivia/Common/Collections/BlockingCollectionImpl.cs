/*
 * Wraps an unbounded BlockingCollection, which is FIFO by default, behind IBlockingCollection.
 * Producers call Add, and consumers drain items by consuming enumeration or by a timed TryTake.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Threading;

namespace Fenvivia.Common.Collections
{
	public class BlockingCollectionImpl<T> : IBlockingCollection<T>
	{
		private readonly BlockingCollection<T> wrapped;

		public BlockingCollectionImpl()
		{
			wrapped = new BlockingCollection<T>();
		}

		public int Count
		{
			get { return wrapped.Count; }
		}

		public void Add(T item)
		{
			wrapped.Add(item);
		}

		public IEnumerable<T> GetConsumingEnumerable()
		{
			return wrapped.GetConsumingEnumerable();
		}

		public IEnumerable<T> GetConsumingEnumerable(CancellationToken cancellationToken)
		{
			return wrapped.GetConsumingEnumerable(cancellationToken);
		}

		/// <summary>
		/// Returns false, leaving item at its default, if nothing arrives within timeSpan.
		/// </summary>
		public bool TryTake(out T item, TimeSpan timeSpan)
		{
			return wrapped.TryTake(out item, timeSpan);
		}
	}
}
