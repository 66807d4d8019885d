/*
 * Picks a random item from a list or shuffles it in place, taking every index from
 * RandomUtils.GetRandomInt.
 */
using System;
using System.Collections.Generic;
using Rentevia.Common.Testing;

namespace Rentevia.Common.Extensions
{
	public static class ListExtensions
	{
		public static T GetRandomEntry<T>(this IList<T> list)
		{
			return list[RandomUtils.GetRandomInt(list.Count)];
		}

		public static void Shuffle<T>(this IList<T> list)
		{
			int i = list.Count;
			while (i > 1)
			{
				// Fisher–Yates style: the chosen item is swapped into slot i-1, which then stays
				// fixed while i shrinks.
				int randomInt = RandomUtils.GetRandomInt(i);
				i--;
				T value = list[randomInt];
				list[randomInt] = list[i];
				list[i] = value;
			}
		}
	}
}
