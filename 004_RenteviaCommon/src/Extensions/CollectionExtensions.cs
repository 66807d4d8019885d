/*
 * Adds an in-place bubble sort for any IList and predicate-based bulk removal for
 * ObservableCollection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Rentevia.Common.Extensions
{
	public static class CollectionExtensions
	{
		public static void Sort<T>(this IList<T> list, IComparer<T> comparer)
		{
			// Each pass moves the largest item in positions 0..i to position i, e.g. [3,1,2]
			// becomes [1,3,2], then [1,2,3].
			for (int i = list.Count - 1; i >= 0; i--)
			{
				for (int j = 1; j <= i; j++)
				{
					T t = list[j - 1];
					T t2 = list[j];
					if (comparer.Compare(t, t2) > 0)
					{
						list.Remove(t);
						list.Insert(j, t);
					}
				}
			}
		}

		public static ObservableCollection<T> Remove<T>(this ObservableCollection<T> coll, Func<T, bool> condition)
		{
			// Matches are copied out first so the collection is not changed while it is being
			// enumerated; the same collection is returned for chaining.
			List<T> list = coll.Where(item => condition(item)).ToList();
			foreach (T item in list)
			{
				coll.Remove(item);
			}
			return coll;
		}
	}
}
