using System.Collections;
using System.Collections.Generic;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    /// <summary>
    /// The items a bulk operation walks, with their count known up front for the progress.
    /// </summary>
    public abstract class AbstractBulkEnumerable<T> : IEnumerable<T>
    {
        public abstract long Count { get; }

        public abstract IEnumerator<T> GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
