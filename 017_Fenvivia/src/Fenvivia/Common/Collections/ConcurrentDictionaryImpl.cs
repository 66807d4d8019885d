/*
 * Exposes a ConcurrentDictionary through IConcurrentDictionary. Lookups, removal, clearing and
 * enumeration are forwarded directly, and AddOrUpdate is reduced to a plain overwrite.
 */
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Fenvivia.Common.Collections
{
	public class ConcurrentDictionaryImpl<TKey, TValue> : IConcurrentDictionary<TKey, TValue>
	{
		private readonly ConcurrentDictionary<TKey, TValue> wrapped;

		public ConcurrentDictionaryImpl()
		{
			this.wrapped = new ConcurrentDictionary<TKey, TValue>();
		}

		public IEnumerable<TKey> Keys
		{
			get { return this.wrapped.Keys; }
		}

		public IEnumerable<TValue> Values
		{
			get { return this.wrapped.Values; }
		}

		public bool TryGetValue(TKey key, out TValue value)
		{
			return this.wrapped.TryGetValue(key, out value);
		}

		/// <summary>
		/// The update delegate ignores the current value, so the last writer wins: adding key 1
		/// with A and then key 1 with B leaves B.
		/// </summary>
		public void AddOrUpdate(TKey key, TValue value)
		{
			this.wrapped.AddOrUpdate(key, value, (_, current) => value);
		}

		public void Clear()
		{
			this.wrapped.Clear();
		}

		/// <summary>
		/// Returns false, with value at its default, when the key is absent.
		/// </summary>
		public bool TryRemove(TKey key, out TValue value)
		{
			return this.wrapped.TryRemove(key, out value);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
		{
			return this.wrapped.GetEnumerator();
		}
	}
}
