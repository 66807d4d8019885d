using System;
using System.Collections.Generic;
using System.Threading;

namespace Fenvivia.Common.Collections
{
    /// <summary>
    /// A thread-safe queue whose consumers block until an item arrives.
    /// </summary>
    public interface IBlockingCollection<T>
    {
        int Count { get; }

        void Add(T item);

        IEnumerable<T> GetConsumingEnumerable();

        IEnumerable<T> GetConsumingEnumerable(CancellationToken cancellationToken);

        bool TryTake(out T item, TimeSpan timeSpan);
    }
}
