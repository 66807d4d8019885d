/*
 * Exposes any IEnumerable as a bulk enumerable.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    public class BulkEnumerable<T> : AbstractBulkEnumerable<T>
    {
        private readonly IEnumerable<T> myEnumerable;

        public BulkEnumerable(IEnumerable<T> enumerable)
        {
            this.myEnumerable = enumerable;
        }

        /// <summary>
        /// Enumerates the wrapped sequence again on every access.
        /// </summary>
        public override long Count { get => myEnumerable.Count(); }

        public override IEnumerator<T> GetEnumerator()
        {
            return this.myEnumerable.GetEnumerator();
        }
    }
}
