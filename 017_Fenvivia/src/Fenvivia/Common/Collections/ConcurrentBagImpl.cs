/*
 * Wraps a ConcurrentBag so several threads can add items at once. Enumeration passes straight
 * through to the bag, which promises no order for the items it returns.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Fenvivia.Common.Collections
{
	public class ConcurrentBagImpl<T> : IConcurrentBag<T>
	{
		private readonly ConcurrentBag<T> wrapped;

		public ConcurrentBagImpl()
		{
			this.wrapped = new ConcurrentBag<T>();
		}

		public void Add(T value)
		{
			wrapped.Add(value);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return wrapped.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
