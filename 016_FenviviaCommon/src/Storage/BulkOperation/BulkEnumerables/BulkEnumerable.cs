/*
 * Adapts any IEnumerable<T> to the bulk enumerable base class by handing enumeration to it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Fenvivia.Common.Storage.BulkOperation.BulkEnumerables
{
    public class BulkEnumerable<T> : AbstractBulkEnumerable<T>
    {
        private readonly IEnumerable<T> _enumerable;

        public BulkEnumerable(IEnumerable<T> enumerable)
        {
            _enumerable = enumerable;
        }

        /// <summary>
        /// LINQ Count runs on each call and walks the whole sequence unless it is a collection with
        /// a stored count.
        /// </summary>
        public override long Count => _enumerable.Count();

        public override IEnumerator<T> GetEnumerator()
        {
            var enumerator = _enumerable.GetEnumerator();
            return enumerator;
        }
    }
}
