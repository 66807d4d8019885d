using System.Collections.Generic;

namespace Fenvivia.Common.Collections
{
    /// <summary>
    /// A thread-safe dictionary. AddOrUpdate replaces the value of an existing key.
    /// </summary>
    public interface IConcurrentDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>>
    {
        IEnumerable<TKey> Keys { get; }

        IEnumerable<TValue> Values { get; }

        bool TryGetValue(TKey key, out TValue value);

        void AddOrUpdate(TKey key, TValue value);

        void Clear();

        bool TryRemove(TKey key, out TValue value);
    }
}
