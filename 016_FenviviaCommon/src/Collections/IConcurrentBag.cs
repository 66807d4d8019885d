using System.Collections.Generic;

namespace Fenvivia.Common.Collections
{
    /// <summary>
    /// An unordered thread-safe collection.
    /// </summary>
    public interface IConcurrentBag<T> : IEnumerable<T>
    {
        void Add(T value);
    }
}
